/*
 * Plays the licence-plate game through a Session: each plate's code is mapped to its county name,
 * that county is clicked, and the text Do returns is searched for the game's event lines. Codes
 * and Counties are parallel arrays, so the code at index i belongs to the county at index i. Play
 * starts every test at the first plate. The tests then check a win, the loss of every life, and
 * the timing and scoring rules.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class FindRegionByCarNumberTests
{
    static readonly string[] Counties = { "Alba", "Arad", "Arges", "Bacau", "Bihor", "Bistrita", "Botosani", "Brasov", "Braila", "Bucuresti", "Buzau", "Cluj", "Constanta", "Dolj", "Galati", "Iasi", "Sibiu", "Timis" };
    static readonly string[] Codes = { "AB", "AR", "AG", "BC", "BH", "BN", "BT", "BV", "BR", "B", "BZ", "CJ", "CT", "DJ", "GL", "IS", "SB", "TM" };

    /// <summary>
    /// A code on the plate that is absent from Codes gives index -1, and the county lookup then
    /// throws.
    /// </summary>
    static string County(Session s) { return Counties[Array.IndexOf(Codes, s.Look("code")[1])]; }

    /// <summary>
    /// Joins the plate's three letters, which the win test checks against the blocked words.
    /// </summary>
    static string Letters(Session s) { return s.Look("letter1")[1] + s.Look("letter2")[1] + s.Look("letter3")[1]; }

    static Session Play()
    {
        var s = new Session("cap5game1");
        s.Do("click play", "wait 0.2");
        return s;
    }

    [Fact]
    public void FindingEveryPlateWins()
    {
        var s = Play();
        string played = "";
        for (int plate = 0; plate < 15; plate++)
        {
            Assert.DoesNotContain(Letters(s), new[] { "SEX", "FUC", "FUK", "FUT" });
            played += s.Do("click " + County(s), "wait 1.1");
        }
        // Fifteen found plates show as tens 1 and ones 5.
        Assert.Equal(new[] { "final text", "score", "tens", "1", "ones", "5" }, s.Look("final text"));
        // The end scene comes only after this wait, so AssertEnded needs its output too.
        played += s.Do("wait 5.1");
        Assert.Equal(15, Regex.Matches(played, "GOOD CLICK").Count);
        s.AssertEnded(played, true);
    }

    [Fact]
    public void WrongRegionsAndTheClockLoseEveryLife()
    {
        var s = Play();
        // The two wrong clicks cost two lives, and the plate's time running out within the 10 s
        // wait ends the game with a score of 0.
        string[] wrong = Counties.Where(c => c != County(s)).Take(2).ToArray();
        string played = s.Do("click " + wrong[0], "click " + wrong[1], "wait 10");
        Assert.Contains("BAD CLICK\nBAD CLICK\nTIME UP\nEND GAME BAD", played);
        Assert.Equal(new[] { "final text", "score", "ones", "0" }, s.Look("final text"));
        Assert.Contains("scene: endGame", s.Do("wait 5.1"));
        Assert.Contains("bad icon", s.Look());
    }

    [Fact]
    public void Rules()
    {
        var s = Play();
        // After one plate the next three run out of time: 10 s each, with 2 s between.
        s.Do("click " + County(s), "wait 1.1", "wait 34.5");
        Assert.Equal(new[] { "final text", "single score" }, s.Look("final text"));

        s = Play();
        s.Do("click " + County(s), "wait 1.1");
        s.Do("click " + County(s), "wait 1.1");
        string wrong = Counties.First(c => c != County(s));
        // Clicking the same wrong county twice prints one bad click, so only one life is gone.
        Assert.Equal("BAD CLICK\n", s.Do("click " + wrong, "click " + wrong));
        Assert.Equal(3, s.Look("lives").Length);
        s.Do("wait 22.5");
        // With two plates found, the score shows only its ones digit.
        Assert.Equal(new[] { "final text", "score", "ones", "2" }, s.Look("final text"));

        // A double click on play starts one game: a plate running out costs one life.
        s = new Session("cap5game1");
        s.Do("click play", "click play", "wait 10.3");
        Assert.Equal(3, s.Look("lives").Length);

        // The last plate running out of time ends the game too.
        s = Play();
        // Starting at 1 leaves the fifteenth plate unclicked, so it times out.
        for (int plate = 1; plate < 15; plate++) s.Do("click " + County(s), "wait 1.1");
        Assert.Contains("TIME UP\nEND GAME GOOD", s.Do("wait 10"));
        Assert.Equal(new[] { "final text", "score", "tens", "1", "ones", "4" }, s.Look("final text"));
    }
}
