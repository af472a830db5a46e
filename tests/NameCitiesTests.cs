/*
 * Plays the city game, where a shown line asks for a city and clicking it on the map finds it.
 * Maps lists the three maps of five cities each, Asked reads the request, and Wrong picks the
 * other cities on the map being asked about. The tests win through all three maps, lose three
 * lives to wrong cities, and check the score shown when time runs out.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class NameCitiesTests
{
    static readonly string[][] Maps = { new[] { "Cluj", "Iasi", "Brasov", "Sibiu", "Oradea" }, new[] { "Paris", "Lyon", "Nantes", "Lille", "Nice" }, new[] { "Rome", "Milan", "Turin", "Naples", "Genoa" } };

    /// <summary>
    /// The request line is "find " followed by the city, so its first five characters are cut.
    /// </summary>
    static string Asked(Session s) { return s.Look().Single(l => l.StartsWith("find ")).Substring(5); }

    // The other cities on the map shown.
    static string[] Wrong(Session s)
    {
        string asked = Asked(s);
        return Maps.Single(m => m.Contains(asked)).Where(c => c != asked).ToArray();
    }

    // Finds count cities, then lets the clock run out and shows the final text.
    static string[] ScoreAndWait(int count)
    {
        var s = new Session("cap4game1");
        for (int i = 0; i < count; i++) s.Do("click " + Asked(s), "wait 1.1");
        // The 60 s wait runs the clock out.
        s.Do("wait 60");
        // Keeps the final text line and everything shown after it.
        return s.Look().SkipWhile(l => !l.StartsWith("final text")).ToArray();
    }

    [Fact]
    public void FindingEveryCityWins()
    {
        var s = new Session("cap4game1");
        string played = "";
        for (int city = 0; city < 15; city++)
        {
            string name = Asked(s);
            played += s.Do("click " + name);
            Assert.Equal(new[] { name, "found" }, s.Look(name));
            Assert.Contains(name + " label", s.Look());
            played += s.Do("wait 1.1");
        }
        // Fifteen cities on maps of five change the map three times, the last time just before the
        // win.
        Assert.Equal(3, Regex.Matches(played, "Change map").Count);
        Assert.Contains("Change map\nEND GAME GOOD", played);
        s.AssertEnded(played, true);
    }

    [Fact]
    public void WrongCitiesLoseEveryLife()
    {
        var s = new Session("cap4game1");
        string played = s.Do(Wrong(s).Take(3).Select(c => "click " + c).Append("wait 0.1").ToArray());
        Assert.Equal(3, Regex.Matches(played, "BAD CLICK").Count);
        s.AssertEnded(played, false);
    }

    [Fact]
    public void Rules()
    {
        var s = new Session("cap4game1");
        string wrong = Wrong(s)[0];
        // The same wrong city clicked twice costs only one life.
        s.Do("click " + wrong, "click " + wrong);
        Assert.Equal(3, s.Look("lives").Length);

        // A score of one is shown as a single line, while a score of three shows its ones digit.
        Assert.Equal(new[] { "final text score one" }, ScoreAndWait(1));
        Assert.Equal(new[] { "final text", "ones", "3" }, ScoreAndWait(3));
    }
}
