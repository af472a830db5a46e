/*
 * Plays the rooms game: a room button is selected, the shown clue names a room, and clicking that
 * room scores it. Clue takes the first word of the one text line holding " clue ". The tests cover
 * winning all four rooms, losing three lives to wrong rooms, and the rules for selection, lives
 * and closing.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class FindRoomsTests
{
    static readonly string[] Rooms = { "kitchen", "bedroom", "bathroom", "hall" };

    // The room that the shown text names.
    static string Clue(Session s)
    {
        // Single throws when no line, or more than one, holds the clue word.
        return s.Look("texts").Single(l => l.Contains(" clue ")).Split(' ')[0];
    }

    [Fact]
    public void FindingEveryRoomWins()
    {
        var s = new Session("cap1game1");
        string played = "";
        for (int i = 0; i < Rooms.Length; i++)
        {
            s.Do("click btn_room_" + i);
            Assert.Equal(Rooms[i], Clue(s));
            played += s.Do("click " + Clue(s));
            Assert.Contains("furniture", s.Look(Rooms[i]));
            Assert.Contains("done", s.Look("btn_room_" + i));
            played += s.Do("wait 1.1");
        }
        s.AssertEnded(played, true);
    }

    [Fact]
    public void WrongRoomsLoseEveryLife()
    {
        var s = new Session("cap1game1");
        s.Do("click btn_room_1");
        // Clicks the three rooms the bedroom clue does not name, which costs all three lives.
        string played = s.Do(Rooms.Where(r => r != Clue(s)).Select(r => "click " + r).Concat(new[] { "wait 0.1" }).ToArray());
        Assert.Equal(3, Regex.Matches(played, "BAD CLICK").Count);
        s.AssertEnded(played, false);
    }

    [Fact]
    public void Rules()
    {
        var s = new Session("cap1game1");
        // Before any room is selected, relisten and room clicks do nothing.
        Assert.Equal("", s.Do("click relisten", "click kitchen"));
        Assert.Equal(3, s.Look("lives").Length - 1);

        s.Do("click btn_room_0");
        Assert.Contains("selected", s.Look("btn_room_0"));
        s.Do("click btn_room_2");
        Assert.DoesNotContain("selected", s.Look("btn_room_0"));
        Assert.Contains("selected", s.Look("btn_room_2"));
        Assert.Equal("bathroom", Clue(s));

        // Clicking the wrong room twice costs only one life.
        s.Do("click hall", "click hall");
        Assert.Equal(2, s.Look("lives").Length - 1);
        // A room guessed wrong on one clue is accepted as the answer of the next.
        s.Do("click btn_room_3");
        Assert.Contains("GOOD CLICK", s.Do("click hall"));
        Assert.Contains("furniture", s.Look("hall"));

        // Two close clicks load the menu only once, and the menu reports its game services ready.
        Assert.Equal("scene: Interface\ngame services ready: True\n", s.Do("click close", "click close", "wait 0.1"));
    }
}
