// A stand-in for SQL Server's CLR host, which is not here: only what the procedures call.
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using Microsoft.SqlServer.Server;

namespace Microsoft.SqlServer.Server
{
    public class SqlProcedureAttribute : Attribute { }

    public class SqlPipe
    {
        // SQL Server sends it to the client.
        public void Send(string message) => Console.WriteLine(message);
    }

    public static class SqlContext
    {
        public static SqlPipe Pipe { get; } = new();
    }
}

namespace System.Data.SqlClient
{
    public class SqlException(int number, string message) : Exception(message)
    {
        public int Number => number;
    }

    public class SqlConnection(string connectionString) : Component
    {
        public void Open() { }
    }

    public class SqlCommand(string text, SqlConnection connection) : Component
    {
        public CommandType CommandType { get; set; }

        // SQL Server's EXEC: a .NET error in the procedure becomes error 6522.
        public void ExecuteNonQuery()
        {
            var procedure = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetExportedTypes())
                .SelectMany(t => t.GetMethods()).Single(m => m.Name == text && m.IsDefined(typeof(SqlProcedureAttribute)));
            try
            {
                procedure.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                throw new SqlException(6522, $"Error in procedure {text}: {e.Message}");
            }
        }
    }
}
