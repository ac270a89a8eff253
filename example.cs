#:project src/StoredProcedures.csproj
// Does SQL Server's part: runs each procedure named on the command line.
using System.Data;
using System.Data.SqlClient;

System.Reflection.Assembly.Load("StoredProcedures");
foreach (var name in args)
{
    var connection = new SqlConnection("context connection=true");
    try
    {
        connection.Open();
        new SqlCommand(name, connection) { CommandType = CommandType.StoredProcedure }.ExecuteNonQuery();
    }
    catch (SqlException e)
    {
        Console.WriteLine($"Msg {e.Number}, {e.Message}");
    }
}
