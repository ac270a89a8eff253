/*
 * Runs each procedure directly, then checks the lines it sends (captured from the console) and
 * whether its divide-by-zero error escapes.
 */
using System;
using System.IO;
using Xunit;

public class StoredProceduresTests
{
    readonly StringWriter output = new();
    /// <summary>
    /// xUnit builds a new instance per test, so each test reads only its own output.
    /// </summary>
    public StoredProceduresTests() => Console.SetOut(output);
    string[] Sent => output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

    [Fact]
    public void EatExceptionSendsTheError()
    {
        StoredProcedures.EatException();
        Assert.Equal(["ate exception", "Attempted to divide by zero."], Sent);
    }

    [Fact]
    public void ExceptionThrowerSendsTheErrorThenRethrows()
    {
        Assert.Throws<DivideByZeroException>(StoredProcedures.ExceptionThrower);
        Assert.Equal(["In exception thrower", "Attempted to divide by zero."], Sent);
    }

    [Fact]
    public void ExceptionCatcherGets6522()
    {
        StoredProcedures.ExceptionCatcher();
        Assert.Equal(["In exception thrower", "Attempted to divide by zero.", "In exception catcher"], Sent[..3]);
        // 6522 is the number the command stub gives any .NET error raised inside a procedure.
        Assert.StartsWith("6522 ", Sent[3]);
        Assert.Equal(4, Sent.Length);
    }
}
