/*
 * Plays the river game, which prints the river to find and offers three answer buttons. River
 * reads the last such request from the text printed so far. Answers splits the buttons into the
 * right one and the wrong ones by their labels. The tests answer all nine rivers, lose lives to
 * wrong answers and the clock, and check that hovering and a repeated wrong click do nothing.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class RiverSailingTests
{
    /// <summary>
    /// Takes the last match, since every question prints a new request.
    /// </summary>
    static string River(string played) { return Regex.Matches(played, "River to find: (.+)").Last().Groups[1].Value; }

    // The answer buttons showing the river, or (right false) another one.
    static string[] Answers(Session s, string river, bool right)
    {
        return Enumerable.Range(1, 3).Where(i => s.Look("label" + i)[1] == river == right).Select(i => "answer" + i).ToArray();
    }

    [Fact]
    public void AnsweringEveryLevelWins()
    {
        var s = new Session("cap3game1");
        // The first request is printed as the scene starts, so the text begins with it.
        string played = s.Start;
        for (int question = 0; question < 9; question++)
        {
            played += s.Do("click " + Answers(s, River(played), true).Single());
            Assert.Contains("good pin", s.Look());
            played += s.Do("wait 1.6");
        }
        string[] asked = Regex.Matches(played, "River to find: (.+)").Select(m => m.Groups[1].Value).ToArray();
        // The nine questions ask for nine different rivers.
        Assert.Equal(9, asked.Distinct().Count());
        Assert.DoesNotContain("BAD", played);
        s.AssertEnded(played, true);
    }

    [Fact]
    public void WrongAnswersAndTheClockLoseEveryLife()
    {
        var s = new Session("cap3game1");
        string river = River(s.Start);
        string[] wrong = Answers(s, river, false);
        string played = s.Do("click " + wrong[0]);
        Assert.Contains("bad pin", s.Look());
        played += s.Do("wait 1.6", "click " + wrong[1], "wait 1.6");
        // After a wrong answer, the same river is asked again.
        Assert.Equal(river, River(played));
        // The question's clock then runs out and the game ends lost.
        played += s.Do("wait 15.1");
        Assert.Equal(2, Regex.Matches(played, "BAD CLICK").Count);
        Assert.Contains("TIME UP\nEND GAME BAD", played);
        s.AssertEnded(played, false);
    }

    [Fact]
    public void AWrongButtonClickedAgainCostsNothing()
    {
        var s = new Session("cap3game1");
        string wrong = Answers(s, River(s.Start), false)[0];
        // With hover events on, as the menu turns them on, pointing at a button answers nothing.
        EduUtils.Events.MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        Assert.Equal("", s.Do("hover " + wrong));
        s.Do("click " + wrong, "wait 1.6");
        // A second click on a button already answered wrong prints nothing and costs no life.
        Assert.Equal("", s.Do("click " + wrong));
        Assert.Equal(3, s.Look("lives").Length);
    }
}
