using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.SqlServer.Server;

public class StoredProcedures
{
    /// <summary>
    /// Dividing by zero below raises an exception; this procedure catches it and returns normally
    /// after sending two messages to the client.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void EatException()
    {
        try
        {
            int x = 42;
            int y = 0;
            // Integer division by zero throws, so the assignment never happens.
            y = x / y;
        }
        catch(Exception e)
        {
            SqlContext.Pipe.Send("ate exception");
            SqlContext.Pipe.Send(e.Message);
        }
    }

    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void ExceptionThrower()
    {
        try
        {
            int x = 42;
            int y = 0;
            y = x / y;
        }
        catch(Exception e)
        {
            SqlContext.Pipe.Send("In exception thrower");
            SqlContext.Pipe.Send(e.Message);
            // Rethrowing lets the failure leave the procedure, so a caller such as
            // ExceptionCatcher sees an error.
            throw e;
        }
    }

    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void ExceptionCatcher()
    {
        // The context connection reuses the calling session inside the server, so no separate
        // login is opened.
        using (SqlConnection syscntx = new SqlConnection("context connection=true"))
        {
            using(SqlCommand cmd = new SqlCommand("ExceptionThrower", syscntx))
            {
                try
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    syscntx.Open();
                    // The error that ExceptionThrower rethrows reaches this caller as a
                    // SqlException and jumps to the catch.
                    cmd.ExecuteNonQuery();
                    // shouldn't get here
                    SqlContext.Pipe.Send("Shouldn't get here");
                }
                catch(SqlException e)
                {
                    SqlContext.Pipe.Send("In exception catcher");
                    // Number is the server error number.
                    SqlContext.Pipe.Send(e.Number + " " + e.Message);
                }
            }
        }
    }
    
}
