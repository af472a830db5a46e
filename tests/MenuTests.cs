/*
 * Drives the chapter menu, the end screen and the book scene through Sessions, and checks what
 * they show and which scenes and movies load. The menu tests follow the chapter panel as it opens,
 * pages and closes, and show the buy box for a chapter that is not owned. The book tests follow
 * the hover tint and the name each area reports.
 */
using System.Text.RegularExpressions;
using EduUtils.Interface;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ChapterPanelOpensMovesClosesAndSellsTheRest()
    {
        // This static field outlives a Session, so it is set before the menu scene starts.
        GeografieInterfaceRestore.lastCapitolIndex = -1;
        var s = new Session("Interface");
        // The ready line must appear exactly once, either at start or during the first second.
        Assert.Single(Regex.Matches(s.Start + s.Do("wait 1"), "game services ready: True"));

        s.Do("hover cap1");
        Assert.Contains("over", s.Look("cap1"));
        s.Do("hover cap4");
        Assert.DoesNotContain("over", s.Look("cap1"));

        s.Do("click cap1");
        Assert.Equal(new[] { "panel", "right", "close", "chapter1", "video", "game1", "game2" }, s.Look("panel"));
        s.Do("click right");
        Assert.Contains("left", s.Look("panel"));
        Assert.Contains("chapter2", s.Look("panel"));
        // From chapter2, three clicks reach chapter5; the fourth finds no right arrow.
        s.Do("click right", "click right", "click right", "click right");
        Assert.DoesNotContain("right", s.Look("panel"));
        Assert.Contains("chapter5", s.Look("panel"));
        // Four clicks back from chapter5 reach chapter1, where the left arrow disappears.
        s.Do("click left", "click left", "click left", "click left");
        Assert.DoesNotContain("left", s.Look("panel"));

        // A click on the chapter in the same step as closing the panel does not reopen it.
        s.Do("click close", "click cap1");
        Assert.DoesNotContain("panel", s.Look());
        s.Do("click cap1");
        Assert.Contains("chapter1", s.Look("panel"));

        // cap3 is not owned, so clicking it opens the buy box instead of a panel.
        s.Do("click close", "click cap1", "click cap3");
        Assert.False(MainInterface.ownsGame);
        Assert.Contains("buy box", s.Look());
        Assert.DoesNotContain("panel", s.Look());
    }

    [Fact]
    public void ElementsPlayTheirMovieThenGoOn()
    {
        var s = new Session("Interface");
        string played = s.Do("click cap1", "click right", "click video", "wait 2.5");
        // After the movie, the menu returns with the chapter2 panel still open.
        Assert.Contains("scene: VideoPlayer\nmovie: cap2part1.mp4\nscene: Interface", played);
        Assert.Contains("chapter2", s.Look("panel"));

        Assert.Contains("scene: VideoPlayer\nmovie: c2i2.mp4\nscene: cap2game2", s.Do("click game2", "wait 2.1"));
    }

    [Fact]
    public void EndScreenShowsTheResultThenRestartsOrContinues()
    {
        var s = new Session("Book");
        // die(1) ends the game won and die(0) ends it lost; each shows the end scene with its
        // icon.
        new GameObject("game").AddComponent<GeografieGameScript>().die(1);
        Assert.Contains("scene: endGame", s.Do("wait 0.1"));
        Assert.Contains("good icon", s.Look());
        Assert.DoesNotContain("bad icon", s.Look());

        string loads = s.Do("click restart", "click continue", "wait 0.1");
        // Restart and continue clicked in one step load the book only once.
        Assert.Equal("scene: Book\n", loads);

        new GameObject("game").AddComponent<GeografieGameScript>().die(0);
        s.Do("wait 0.1");
        Assert.Contains("bad icon", s.Look());
        Assert.DoesNotContain("good icon", s.Look());
        Assert.StartsWith("scene: Interface", s.Do("click continue", "wait 0.1"));
    }

    [Fact]
    public void BookAreasTintOnHoverAndTellTheirMetadata()
    {
        var s = new Session("Book");
        s.Do("hover right1");
        SpriteRenderer area = Program.Find("right1").GetComponent<SpriteRenderer>();
        // A hovered area is tinted to alpha 0.25, and the area left behind goes back to 0.
        Assert.Equal(0.25f, area.color.a);
        Assert.Equal("over: 4_2\n", s.Do("hover left2"));
        Assert.Equal(0f, area.color.a);
        Assert.Equal(0.25f, Program.Find("left2").GetComponent<SpriteRenderer>().color.a);
        // A click reports the area's name after its hover line.
        Assert.Equal("over: 5_1\narea: 5_1\n", s.Do("click right1"));
        Assert.Equal("over: 4_2\narea: 4_2\n", s.Do("click left2"));
    }
}
