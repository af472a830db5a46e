/*
 * Plays the country game: one country on the map blinks, three buttons offer labels, and the
 * button naming the blinking country is the right answer. Blinking finds that country by polling
 * the map until exactly one is missing. Buttons splits the buttons into right and wrong ones by
 * their labels. The tests win through all six countries, lose three lives to wrong buttons, and
 * check that a wrong button clicked twice costs one life.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class NameEuropeanCountriesTests
{
    static readonly string[] Countries = { "France", "Spain", "Italy", "Germany", "Poland", "Greece" };

    // The country that blinks: the one missing from the map at some moment.
    static string Blinking(Session s)
    {
        // Polls for at most 50 steps of 0.1 s, returning null if no single country ever goes
        // missing.
        for (int i = 0; i < 50; i++)
        {
            string[] missing = Countries.Except(s.Look("map")).ToArray();
            if (missing.Length == 1) return missing[0];
            s.Do("wait 0.1");
        }
        return null;
    }

    // The buttons whose label shows the country (right true) or another one.
    static string[] Buttons(Session s, string country, bool right)
    {
        // Reads as (label == country) == right, so passing right as false keeps the two other
        // buttons.
        return Enumerable.Range(1, 3).Where(i => s.Look("label" + i)[1] == country == right).Select(i => "button" + i).ToArray();
    }

    [Fact]
    public void NamingEveryCountryWins()
    {
        var s = new Session("cap5game2");
        string played = "";
        for (int country = 0; country < Countries.Length; country++)
        {
            string target = Blinking(s);
            // The three labels always differ, so exactly one button is right.
            Assert.Equal(3, Enumerable.Range(1, 3).Select(i => s.Look("label" + i)[1]).Distinct().Count());
            string button = Buttons(s, target, true).Single();
            played += s.Do("click " + button);
            Assert.Contains("right", s.Look(button));
            // For the next 0.9 s the named country stays on the map, so it no longer blinks.
            for (int look = 0; look < 3; look++)
            {
                played += s.Do("wait 0.3");
                Assert.Contains(target, s.Look("map"));
            }
            played += s.Do("wait 0.2");
        }
        Assert.DoesNotContain("BAD", played);
        s.AssertEnded(played, true);
    }

    [Fact]
    public void WrongButtonsLoseEveryLife()
    {
        var s = new Session("cap5game2");
        string target = Blinking(s);
        // The two wrong buttons cost two lives, and the right button then moves on to the next
        // country.
        string played = s.Do(Buttons(s, target, false).Select(b => "click " + b).ToArray());
        played += s.Do("click " + Buttons(s, target, true)[0], "wait 1.1");
        // A wrong button on the next country costs the third life.
        played += s.Do("click " + Buttons(s, Blinking(s), false)[0], "wait 0.1");
        Assert.Equal(3, Regex.Matches(played, "BAD CLICK").Count);
        s.AssertEnded(played, false);
    }

    [Fact]
    public void AWrongButtonClickedTwiceCostsOneLife()
    {
        var s = new Session("cap5game2");
        string wrong = Buttons(s, Blinking(s), false)[0];
        Assert.Equal("BAD CLICK\n", s.Do("click " + wrong, "click " + wrong));
        Assert.Contains("wrong", s.Look(wrong));
        Assert.Equal(3, s.Look("lives").Length);
    }
}
