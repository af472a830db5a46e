/*
 * Plays the map-rebuilding game: one outline blinks, four choices offer pieces, and clicking the
 * choice with the outline's piece places it. Target spots the blinking outline by comparing the
 * map before and after short waits. Choices names each choice by a path that holds its piece. The
 * tests place all ten pieces, lose three lives to wrong choices, and check the region names shown
 * on hover.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class RecreateMapTests
{
    // The number of the outline that blinks: the one that changes within half a second.
    static string Target(Session s)
    {
        string[] before = s.Look("map"), after = s.Look("map");
        // Polls up to 30 steps of 0.1 s until the map shows a change.
        for (int i = 0; i < 30 && before.SequenceEqual(after); i++) { s.Do("wait 0.1"); after = s.Look("map"); }
        // The entry gone from the map is the outline that blinked; its prefix and hidden mark are
        // cut so only its number is left.
        return before.Except(after).Single().Replace("outline", "").Replace(" (hidden)", "");
    }

    // The candidates showing that piece (right true) or another one, as clickable paths.
    static string[] Choices(Session s, string piece, bool right)
    {
        // Each path reads choiceI/piece, so with piece 3 the path choice2/3 counts as right.
        return Enumerable.Range(1, 4).Select(i => "choice" + i + "/" + s.Look("choice" + i)[1]).Where(c => c.EndsWith("/" + piece) == right).ToArray();
    }

    [Fact]
    public void PlacingEveryPieceWins()
    {
        var s = new Session("cap3game2");
        string played = "";
        for (int piece = 0; piece < 10; piece++)
        {
            string target = Target(s);
            played += s.Do("click " + Choices(s, target, true).Single());
            Assert.DoesNotContain("outline" + target, s.Look("map"));
            played += s.Do("wait 10");
        }
        Assert.Equal(10, Regex.Matches(played, "GOOD CLICK").Count);
        Assert.Contains("Load next level\nEND GAME GOOD", played);
        s.AssertEnded(played, true);
    }

    [Fact]
    public void WrongPiecesLoseEveryLife()
    {
        var s = new Session("cap3game2");
        // The three wrong choices cost all three lives.
        string played = s.Do(Choices(s, Target(s), false).Select(c => "click " + c).Append("wait 0.1").ToArray());
        Assert.Equal(3, Regex.Matches(played, "BAD CLICK").Count);
        s.AssertEnded(played, false);
    }

    [Fact]
    public void Rules()
    {
        var s = new Session("cap3game2");
        string wrong = Choices(s, Target(s), false)[0];
        // A wrong choice clicked twice costs only one life.
        s.Do("click " + wrong, "click " + wrong);
        Assert.Equal(3, s.Look("lives").Length);

        string[] regions = { "Banat", "Crisana", "Maramures", "Moldova", "Dobrogea" };
        // No path ends in a slash, so an empty piece with right set to false keeps all four
        // choices.
        foreach (string choice in Choices(s, "", false))
        {
            s.Do("hover " + choice);
            // Piece n names the region at index n - 1, so piece 1 is Banat.
            Assert.Equal(new[] { "names", regions[int.Parse(choice.Split('/')[1]) - 1] }, s.Look("names"));
        }
    }
}
