/*
 * These xUnit tests drive a "cap2game2" Session with scripted clicks and waits, and parse the
 * printed log to learn each round's zone, weather and temperature. Forecast reads those numbers,
 * Button and OpenBox use them to pick the zone and symbol, and Set steps the temperature with plus
 * or minus clicks. Each test joins the returned output into one string and checks it for GOOD
 * CLICK or BAD CLICK and for how the game ended.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class WeatherForecastTests
{
    /// <summary>
    /// The weather number parsed from the log indexes this array.
    /// </summary>
    static readonly string[] Weathers = { "help line", "sun", "rain" };

    // The zone, weather and temperature of the last forecast printed.
    static int[] Forecast(string played)
    {
        Match m = Regex.Matches(played, @"Zone: (\d+), Weather: (\d+), Temperature: (-?\d+)").Last();
        // Skip(1) drops group 0, the whole match, which leaves zone, weather and temperature in
        // that order. Last throws if no forecast has been printed yet.
        return m.Groups.Values.Skip(1).Select(g => int.Parse(g.Value)).ToArray();
    }

    static string Button(Session s, int weather, bool right)
    {
        // Picks the first of symbol1 to symbol3 whose Look contains the weather's name exactly
        // when right is true and which returns more than one entry; First throws if none fits.
        return Enumerable.Range(1, 3).Select(i => "symbol" + i).First(b => s.Look(b).Contains(Weathers[weather]) == right && s.Look(b).Length > 1);
    }

    // Waits out the speech (or does FIRST), clicks the zone and the right symbol, waits for the temperature box.
    static string OpenBox(Session s, int[] f, string first = "wait 2.1")
    {
        string played = s.Do(first, "click zone" + f[0], "wait 0.6", "click " + Button(s, f[1], true));
        // Polls at most 200 steps of 0.1 seconds until a plus control exists, keeping all the
        // output.
        for (int i = 0; i < 200 && Program.Find("plus") == null; i++) played += s.Do("wait 0.1");
        return played;
    }

    static string Set(Session s, int from, int to)
    {
        // From 0 to -5 this gives five "click minus"; equal values give no clicks.
        return s.Do(Enumerable.Repeat(to > from ? "click plus" : "click minus", Math.Abs(to - from)).ToArray());
    }

    [Fact]
    public void ForecastingEveryZoneWins()
    {
        var s = new Session("cap2game2");
        string played = s.Start;
        for (int zone = 0; zone < 8; zone++)
        {
            int[] f = Forecast(played);
            // Set starts at 0 because a freshly opened box holds 0.
            played += OpenBox(s, f) + Set(s, 0, f[2]) + s.Do("click ok", "wait 1.1");
        }
        Assert.DoesNotContain("BAD", played);
        Assert.Equal(8, Regex.Matches(played, "Zone: ").Count);
        s.AssertEnded(played, true);
    }

    [Fact]
    public void WrongSquaresLoseEveryLife()
    {
        var s = new Session("cap2game2");
        int zone = Forecast(s.Start)[0];
        // If the forecast zone is 1, this clicks zones 0, 2 and 3.
        string played = s.Do(new[] { "wait 2.1" }.Concat(Enumerable.Range(0, 8).Where(z => z != zone).Take(3).Select(z => "click zone" + z)).Append("wait 0.1").ToArray());
        Assert.Equal(3, Regex.Matches(played, "BAD CLICK").Count);
        s.AssertEnded(played, false);
    }

    // The replayed speech ends while the symbol flies to its zone: the box still opens and the round ends.
    [Fact]
    public void RelistenKeepsTheRound()
    {
        var s = new Session("cap2game2");
        int[] f = Forecast(s.Start);
        s.Do("wait 2.1");
        OpenBox(s, f, "click relisten");
        string played = Set(s, 0, f[2]) + s.Do("click ok", "wait 1.1");
        Assert.Contains("GOOD CLICK", played);
        Assert.Contains("Zone: ", played);
    }

    [Fact]
    public void Rules()
    {
        var s = new Session("cap2game2");
        int[] f = Forecast(s.Start);
        s.Do("wait 2.1");
        Assert.Equal(new[] { "presenter" }, s.Look("presenter"));
        s.Do("click relisten");
        Assert.Equal(new[] { "presenter (animated)" }, s.Look("presenter"));
        s.Do("wait 2.1");
        Assert.Equal(new[] { "presenter" }, s.Look("presenter"));

        s.Do("click zone" + f[0], "wait 0.6");
        string wrong = Button(s, f[1], false);
        s.Do("click " + wrong, "click " + wrong);
        Assert.Equal(3, s.Look("lives").Length);

        OpenBox(s, f);
        Set(s, 0, 12);
        // Twelve plus clicks leave 9 in the box, so the next Set starts from 9.
        Assert.Equal(new[] { "box", "number", "9" }, s.Look("box").Take(3));
        Set(s, 9, -11);
        // Twenty minus clicks from 9 stop at -9.
        Assert.Equal(new[] { "box", "minus sign", "number", "9" }, s.Look("box").Take(4));
        Assert.Contains("GOOD CLICK", Set(s, -9, f[2]) + s.Do("click ok"));
    }
}
