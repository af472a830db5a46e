using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlanetHoppingTests
{
    static readonly string[] Route = { "mars", "jupiter", "saturn", "uranus", "venus" };

    static float cameraLeft, cameraRight;

    static Vector3 Pos(string name) { return Program.Find(name).transform.position; }

    static IEnumerable<Collider2D> Bodies()
    {
        return Engine.roots.SelectMany(r => r.GetComponentsInChildren<Collider2D>(false)).Where(c => c.name != "satellite");
    }

    // Waits until the arrow points where target will be when the satellite gets there, with nothing
    // else on the way, then presses Space and plays the flight out.
    static string Hop(Session s, string target)
    {
        var last = Bodies().ToDictionary(c => c, c => c.transform.position);
        for (int frame = 0; frame < 20000; frame++)
        {
            s.Do("wait 0.02");
            Vector3 from = Pos("satellite");
            Vector2 d = ((Vector2)(Pos("arrow") - from)).normalized;
            var bodies = Bodies().Where(c => c.transform != Program.Find("satellite").transform.parent).ToList();
            var speed = bodies.ToDictionary(c => c, c => last.TryGetValue(c, out Vector3 before) ? (c.transform.position - before) * 50 : Vector3.zero);
            foreach (Collider2D c in bodies) last[c] = c.transform.position;
            // Where body c will be at time t.
            Func<Collider2D, float, Vector3> at = (c, t) =>
            {
                Vector3 p = c.transform.position + speed[c] * t;
                if (c.GetComponent<MoveRocks>() != null)
                {
                    // Rocks turn back at -4.83 and 4.62.
                    float u = ((p.y + 4.83f) % 18.9f + 18.9f) % 18.9f;
                    p.y = -4.83f + (u <= 9.45f ? u : 18.9f - u);
                }
                // Planets jump from one end of their run to the other at -6.33 and 6.74.
                else if (c.GetComponent<MovePlanets>() != null || c.GetComponent<RotatePlanets>() != null)
                    p.y = -6.33f + ((p.y + 6.33f) % 13.07f + 13.07f) % 13.07f;
                return p;
            };
            // Whether the satellite, flying straight on, touches body c at time t.
            Func<Collider2D, float, float, bool> touches = (c, t, margin) =>
            {
                Vector3 p = at(c, t), size = c.bounds.size;
                Vector3 gap = p - (from + (Vector3)(10 * t * d));
                return c is CircleCollider2D ? Vector3.Distance(gap, Vector3.zero) < size.x / 2 + margin : Math.Abs(gap.x) < size.x / 2 + margin && Math.Abs(gap.y) < size.y / 2 + margin;
            };
            Collider2D goal = bodies.First(c => c.name == target);
            float arrival = -1;
            for (float t = 0; t < 3 && arrival < 0; t += 0.02f)
                if (touches(goal, t, 0)) arrival = t;
            float goalY = at(goal, arrival).y;
            // A planet's first run, from the middle, is slower than the later ones: no aim across its jump then.
            float straightY = goal.transform.position.y + speed[goal].y * arrival;
            bool aimed = arrival > 0 && goalY > -5.8f && goalY < 6.2f && Math.Abs(speed[goal].y) < 10 && (Math.Abs(speed[goal].y) > 1.8f || Math.Abs(straightY - goalY) < 0.01f), blocked = from.y < -4.8f || from.y > 4.8f;
            for (float t = 0; aimed && t < arrival + 0.1f; t += 0.02f)
                blocked |= bodies.Any(c => c != goal && touches(c, t, 0.8f));
            if (aimed && !blocked)
            {
                string flight = s.Do("key Space");
                for (int i = 0; i < 150 && !Regex.IsMatch(flight, "landed|HIT|scene:"); i++)
                {
                    flight += s.Do("wait 0.02");
                    if (Program.Find("camera") == null) break;
                    cameraLeft = Math.Min(cameraLeft, Pos("camera").x);
                    cameraRight = Math.Max(cameraRight, Pos("camera").x);
                }
                return flight + s.Do("wait 2.1");
            }
        }
        throw new Exception("no clear shot at " + target);
    }

    // Hops on from planet to planet, the black hole, and in level two neptune, until the game ends.
    [Fact]
    public void HoppingToNeptuneWins()
    {
        var s = new Session("cap2game1");
        cameraRight = 0;
        string played = "";
        var passed = new HashSet<string>();
        for (int hops = 0; hops < 30 && !played.Contains("scene: endGame"); hops++)
        {
            string home = Program.Find("satellite").transform.parent.name;
            int at = Array.IndexOf(Route, home);
            string next = Route.Skip(at + 1).FirstOrDefault(p => !passed.Contains(p)) ?? (Program.Find("neptune") != null ? "neptune" : "black hole");
            try { played += Hop(s, next); }
            // A planet that turns in time with its drift points right only as it jumps: go back and pass it by.
            catch (Exception e) when (e.Message.StartsWith("no clear shot") && at >= 0)
            {
                passed.Add(home);
                played += Hop(s, at > 0 ? Route[at - 1] : "earth");
            }
        }
        Assert.True(Regex.Matches(played, "Planet landed").Count >= 10, played);
        s.AssertEnded(played, true);
        Assert.Equal(59, cameraRight);
    }

    [Fact]
    public void TheSunTakesEveryLife()
    {
        var s = new Session("cap2game1");
        cameraLeft = 0;
        string played = Hop(s, "sun") + Hop(s, "sun") + Hop(s, "sun");
        Assert.Equal(3, Regex.Matches(played, "BAD HIT").Count);
        s.AssertEnded(played, false);
        Assert.Equal(0, cameraLeft);
    }

    [Fact]
    public void Rules()
    {
        var s = new Session("cap2game1");
        s.Do("key Space", "wait 0.1");
        Vector3 before = Pos("satellite");
        s.Do("key Space");
        Vector3 course = Pos("satellite") - before;
        s.Do("wait 0.02");
        Assert.Equal(0.2f, Vector3.Distance(course, Vector3.zero), 3);
        Assert.Equal(0, Vector3.Distance(course, Pos("satellite") - before - course), 3);

        s = new Session("cap2game1");
        Hop(s, "mars");
        Assert.Equal("mars", Program.Find("satellite").transform.parent.name);
        float distance = Vector3.Distance(Pos("satellite"), Pos("mars"));
        Vector3 side = Pos("satellite") - Pos("mars");
        s.Do("wait 0.5");
        Assert.Equal(distance, Vector3.Distance(Pos("satellite"), Pos("mars")), 3);
        Assert.NotEqual(side, Pos("satellite") - Pos("mars"));

        // A launch to the upper or lower left, between the sun and the belts, hits the left belt.
        s = new Session("cap2game1");
        for (int frame = 0; frame < 500; frame++)
        {
            Vector3 from = Pos("satellite");
            Vector2 d = ((Vector2)(Pos("arrow") - from)).normalized;
            float sunDistance = Math.Abs(d.x * from.y - d.y * (from.x + 8)), yAtBelt = from.y + d.y / d.x * (-19.5f - from.x);
            if (d.x < 0 && sunDistance > 2.45f && Math.Abs(yAtBelt) < 7.55f) break;
            s.Do("wait 0.02");
        }
        Assert.Contains("BAD HIT", s.Do("key Space", "wait 3"));
    }
}
