using System;
using System.IO;
using Xunit;

// Tests here share the engine stand-in's static state (input, platform, random, console).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The start: the engine player builds the first scene and runs frames; Game.Start is reached and
// stops at the first read of the hidden constant table, whose static constructor throws.
public class StartTests
{
    [Fact]
    public void GameStartIsReachedAndStopsAtTheConstantTable()
    {
        TextWriter saved = Console.Out;
        StringWriter output = new StringWriter();
        int code;
        Console.SetOut(output);
        try
        {
            code = Player.Program.Main(new[] { "2" });
        }
        finally
        {
            Console.SetOut(saved);
        }
        string log = output.ToString();

        Assert.Equal(0, code);
        Assert.Contains("[player] stopped after 2 frames", log);
        int start = log.IndexOf("Game on \"Game\".Start threw TypeInitializationException: The type initializer for 'A.VQ' threw an exception.", StringComparison.Ordinal);
        Assert.True(start >= 0, log);
        Assert.Contains("at A.VQ..cctor()", log.Substring(start));
    }
}
