using System;
using System.IO;
using Xunit;

// Tests here share the engine stand-in's static state (input, platform, random, console).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The start: the engine player builds the first scene with the Game object and runs the frames;
// the game stops at the first read of the hidden constant table, whose static constructor throws.
public class StartTests
{
    [Fact]
    public void TheStartStopsAtTheConstantTable()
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
        Assert.DoesNotContain("type Game is not in the build", log);
        // The first thing the Game object reports (building it, or its Start) is the table's throw.
        int first = log.IndexOf(" on \"Game\"", StringComparison.Ordinal);
        Assert.True(first >= 0, log);
        string report = log.Substring(first);
        Assert.StartsWith(" on \"Game\"", report);
        Assert.Contains(" threw TypeInitializationException: The type initializer for 'A.VQ' threw an exception.", report.Substring(0, report.IndexOf('\n')));
        Assert.Contains("at A.VQ..cctor()", report);
    }
}
