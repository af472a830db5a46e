/*
 * Plays the treasure game: each instruction shows a count and a direction, and the player steps
 * that many cells with the matching arrow key to reach a chest. Instruction turns the shown count
 * and direction into a number and a key. Step presses a key and waits for the move, and Cell reads
 * the player's cell from the grid. The tests find all five chests, lose lives to wrong keys, and
 * check the start cell, the reset after a wrong step, and counts of ten or more.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class TreasureFinderTests
{
    // The count and the key of the shown instruction.
    static (int count, string key) Instruction(Session s)
    {
        string[] count = s.Look("count");
        // The ones digit is the last entry, and the tens digit, when shown, sits at index 2, so
        // tens 1 and ones 2 give 12.
        int ones = int.Parse(count.Last()), tens = count.Contains("tens") ? int.Parse(count[2]) : 0;
        // Any other direction text maps to LeftArrow.
        string key = s.Look("direction")[1] switch { "go up" => "UpArrow", "go right" => "RightArrow", "go down" => "DownArrow", _ => "LeftArrow" };
        return (10 * tens + ones, key);
    }

    static string Step(Session s, string key) { return s.Do("key " + key, "wait 0.32"); }

    static string Cell(Session s)
    {
        string[] grid = s.Look("grid");
        // The cell name is the grid entry just before spot.
        return grid[Array.IndexOf(grid, "spot") - 1];
    }

    [Fact]
    public void FollowingEveryPathWins()
    {
        var s = new Session("cap1game2");
        string played = "";
        for (int chest = 1; chest <= 5; chest++)
        {
            // Chest n has n + 2 legs, so the first chest has 3 and the fifth has 7.
            for (int leg = 0; leg < chest + 2; leg++)
            {
                var (count, key) = Instruction(s);
                for (int i = 0; i < count; i++) played += Step(s, key);
            }
            Assert.Contains("chest", s.Look());
            played += s.Do("wait 1.1");
        }
        Assert.Equal(5, Regex.Matches(played, "CHEST FOUND!").Count);
        Assert.DoesNotContain("BAD", played);
        s.AssertEnded(played, true);
    }

    [Fact]
    public void WrongStepsLoseEveryLife()
    {
        var s = new Session("cap1game2");
        string played = "";
        for (int i = 0; i < 3; i++)
            played += Step(s, Instruction(s).key == "UpArrow" ? "D" : "W");
        Assert.Equal(3, Regex.Matches(played, "BAD DIRECTION").Count);
        s.AssertEnded(played + s.Do("wait 0.1"), false);
    }

    [Fact]
    public void Rules()
    {
        var s = new Session("cap1game2");
        // At the start cell these arrows print nothing and do not move the player.
        Assert.Equal("", Step(s, "LeftArrow") + Step(s, "DownArrow"));
        Assert.Equal("r5c0", Cell(s));
        Assert.Equal(4, s.Look("lives").Length);

        var first = Instruction(s);
        for (int i = 0; i < first.count; i++) Step(s, first.key);
        var second = Instruction(s);
        // A wrong key sends the player back to r5c0 and brings back the first instruction.
        Assert.Contains("BAD DIRECTION", Step(s, first.key == "UpArrow" ? "DownArrow" : "LeftArrow"));
        Assert.Equal("r5c0", Cell(s));
        Assert.Equal(first, Instruction(s));
        Assert.NotEqual(first.key, second.key);

        // Counts of 10 to 12 show the tens digit: walking it to the end moves on to the next leg.
        for (int tries = 0; Instruction(s).count < 10; tries++)
        {
            // Each new game is another try, up to 200, until the first count is 10 or more.
            Assert.True(tries < 200, "no count of 10 or more came");
            s = new Session("cap1game2");
        }
        var big = Instruction(s);
        Assert.Equal("1", s.Look("tens")[1]);
        // Stopping one step short of the count leaves the same instruction shown.
        for (int i = 0; i < big.count - 1; i++) Step(s, big.key);
        Assert.Equal(big, Instruction(s));
        Step(s, big.key);
        Assert.NotEqual(big.key, Instruction(s).key);
    }
}
