/*
 * Drives the star game, where two boxes each name a star for some seconds and clicking a named
 * star scores it. Shown reads the entry that follows a given label in a box. Named collects the
 * names both boxes show, and WaitForName polls until one appears. The tests win by clicking every
 * named star, lose by clicking stars no box names, and check the scoring, cooling and box-clearing
 * rules.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class FindRegionsTests
{
    static readonly string[] Stars = { "Ardeal", "Banat", "Crisana", "Dobrogea", "Moldova", "Muntenia", "Oltenia", "Bucovina" };

    // What PART of BOX shows (its star name, or its seconds), or null.
    static string Shown(Session s, string box, string part = "name")
    {
        string[] seen = s.Look(box);
        int at = System.Array.IndexOf(seen, part);
        // Returns null when the box shows no such label, and Named then drops it.
        return at >= 0 ? seen[at + 1] : null;
    }

    // The star names the boxes show.
    static List<string> Named(Session s)
    {
        return new[] { "box1", "box2" }.Select(box => Shown(s, box)).Where(n => n != null).ToList();
    }

    static string WaitForName(Session s)
    {
        // Polls for at most 100 steps of 0.1 s; if no name has come by then, indexing the empty
        // list throws.
        for (int i = 0; i < 100 && Named(s).Count == 0; i++) s.Do("wait 0.1");
        return Named(s)[0];
    }

    [Fact]
    public void ScoringEnoughStarsWins()
    {
        var s = new Session("cap4game2");
        string played = "";
        // Every 0.1 s step clicks all named stars, for at most 3000 steps, until the end scene
        // shows.
        for (int i = 0; i < 3000 && !played.Contains("scene: endGame"); i++)
            played += s.Do(Named(s).Select(n => "click " + n).Append("wait 0.1").ToArray());
        Assert.Equal(30, Regex.Matches(played, "GOOD CLICK").Count);
        Assert.DoesNotContain("BAD", played);
        s.AssertEnded(played, true);
    }

    [Fact]
    public void StarsNamedInNoBoxLoseEveryLife()
    {
        var s = new Session("cap4game2");
        // Right at the start no box names a star yet, so all three clicks are bad and end the
        // game.
        string played = s.Do("click Ardeal", "click Banat", "click Crisana", "wait 0.1");
        Assert.Equal(3, Regex.Matches(played, "BAD CLICK").Count);
        s.AssertEnded(played, false);
    }

    [Fact]
    public void Rules()
    {
        var s = new Session("cap4game2");
        string star = WaitForName(s);
        Assert.Equal("GOOD CLICK\n", s.Do("click " + star));
        Assert.Equal(new[] { star, "scored", "mark" }, s.Look(star));
        Assert.DoesNotContain(star, Named(s));
        // A scored star ignores clicks until it turns back into a plain star after about 10 s.
        Assert.Equal("", s.Do("click " + star));
        s.Do("wait 10.1");
        Assert.Equal(new[] { star, "star" }, s.Look(star));
        Assert.Contains("CLICK", s.Do("click " + star));

        var other = new Session("cap4game2");
        WaitForName(other);
        // Picks a star that neither box names, and its click costs one life.
        string unnamed = Stars.First(n => !Named(other).Contains(n));
        Assert.Equal("BAD CLICK\n", other.Do("click " + unnamed));
        Assert.Equal(3, other.Look("lives").Length);

        // box1's star explodes and box2 names it while box1 spins: clicking it clears box2.
        var late = new Session("cap4game2");
        string exploded = null;
        // Keeps waiting until box1 has shown a name, has emptied again, and box2 shows that same
        // name; the loop is capped at 20000 steps.
        for (int i = 0; i < 20000 && (exploded == null || Shown(late, "box1") != null || Shown(late, "box2") != exploded); i++)
        {
            exploded = Shown(late, "box1") ?? exploded;
            late.Do("wait 0.5");
        }
        Assert.Equal(exploded, Shown(late, "box2"));
        late.Do("click " + exploded);
        Assert.Null(Shown(late, "box2"));

        // A click as box1's count reaches 0 clears it once: its next name stays for its whole count.
        var last = new Session("cap4game2");
        // Polls in 0.02 s steps for box1's count to read 0, then clicks its name.
        for (int i = 0; i < 1000 && Shown(last, "box1", "seconds") != "0"; i++) last.Do("wait 0.02");
        last.Do("click " + Shown(last, "box1"));
        for (int i = 0; i < 1000 && Shown(last, "box1") == null; i++) last.Do("wait 0.02");
        string next = Shown(last, "box1");
        // Waits one second less than the new name's count, so that name must still be shown.
        last.Do("wait " + (int.Parse(Shown(last, "box1", "seconds")) - 1));
        Assert.Equal(next, Shown(last, "box1"));
    }
}
