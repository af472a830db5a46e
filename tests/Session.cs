using System;
using System.IO;
using System.Linq;
using Xunit;

// Plays the host as a player would: its scenes and its commands, reading what it prints.
public class Session
{
    public readonly string Start;

    public Session(string scene)
    {
        Start = Capture(() => Program.Start(scene));
    }

    public string Do(params string[] commands)
    {
        return Capture(() => { foreach (string c in commands) Program.Command(c); });
    }

    // The names that look prints under NAME (the whole scene without it), without indentation.
    public string[] Look(string name = null)
    {
        return Do(name == null ? "look" : "look " + name).Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();
    }

    // The game printed its end and loaded the end screen, which shows the matching icon.
    public void AssertEnded(string played, bool won)
    {
        Assert.Contains(won ? "END GAME GOOD\nscene: endGame" : "END GAME BAD\nscene: endGame", played);
        Assert.Contains(won ? "good icon" : "bad icon", Look());
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
