// The start: does the engine's part. It registers the scenes, loads one (Interface by default)
// and reads player commands from standard input until its end.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Guards the one-time work in Start, so starting again neither re-registers the scenes nor
    /// adds a second onLoad printer.
    /// </summary>
    static bool registered;

    public static void Main(string[] args)
    {
        // The first argument, if any, names the starting scene.
        Start(args.Length > 0 ? args[0] : "Interface");
        string line;
        // Commands run until standard input ends, when ReadLine returns null.
        while ((line = Console.ReadLine()) != null)
            Command(line);
    }

    public static void Start(string scene)
    {
        if (!registered)
        {
            registered = true;
            SceneManager.onLoad += name => Console.WriteLine("scene: " + name);
            Scenes.Register();
        }
        // Engine.Frame runs once after the restart, before any command is read.
        SceneManager.Restart(scene);
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // Split into at most two parts, so the argument keeps its inner spaces: "click find Cluj"
        // gives verb click and argument "find Cluj".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // arg is null when only a verb is given.
        string verb = words.Length > 0 ? words[0] : "", arg = words.Length > 1 ? words[1].Trim() : null;
        switch (verb)
        {
            case "": break;
            case "click":
            case "hover":
                GameObject target = Find(arg);
                if (target == null) { Console.WriteLine("no active object " + arg); break; }
                // The pointer moves to the object's world position; hover stops there, click also
                // taps, and either way one frame runs.
                Input.SetPointer(target.transform.position);
                if (verb == "click") Input.Tap();
                Engine.Frame();
                break;
            case "key":
                // The argument must be a KeyCode name that Enum.TryParse accepts; anything else,
                // or no argument, prints "no key".
                if (!Enum.TryParse(arg, out KeyCode key)) { Console.WriteLine("no key " + arg); break; }
                Input.PressKey(key);
                Engine.Frame();
                break;
            case "wait":
                // Parsed with the invariant culture, so "0.5" works in any locale; no argument or
                // a non-number throws, and nothing here catches it.
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "where":
                // where prints every match, not just the first, with two decimals each.
                List<GameObject> all = FindAll(arg);
                if (all.Count == 0) Console.WriteLine("no active object " + arg);
                foreach (GameObject g in all)
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00})", arg, g.transform.position.x, g.transform.position.y));
                break;
            case "look":
                GameObject under = arg == null ? null : Find(arg);
                if (arg != null && under == null) { Console.WriteLine("no active object " + arg); break; }
                // With no name every root is listed; otherwise only the named object's subtree.
                foreach (GameObject g in arg == null ? Engine.roots : new[] { under })
                    Look(g, 0);
                break;
            default:
                Console.WriteLine("commands: click NAME, hover NAME, key KEY, wait SECONDS, look [NAME], where NAME");
                break;
        }
    }

    // The active object named so, or whose path of names ends so ("panel/left").
    public static GameObject Find(string name)
    {
        // The first match in root order, searching each root depth first.
        return FindAll(name).FirstOrDefault();
    }

    static List<GameObject> FindAll(string name)
    {
        var found = new List<GameObject>();
        foreach (GameObject root in Engine.roots)
            Collect(root, "", name, found);
        return found;
    }

    static void Collect(GameObject g, string path, string name, List<GameObject> found)
    {
        // An inactive object ends the search of its whole subtree, so nothing under it can match.
        if (!g.activeInHierarchy) return;
        path += "/" + g.name;
        // Paths start with "/", so "left" matches "/panel/left" but not "/panel/bigleft", and
        // "panel/left" matches the tail of the path.
        if (path.EndsWith("/" + name)) found.Add(g);
        foreach (Transform child in g.transform)
            Collect(child.gameObject, path, name, found);
    }

    // What a player sees: active objects not shrunk to nothing.
    static void Look(GameObject g, int depth)
    {
        // A zero x or y lossyScale hides the object and everything under it, as inactivity does.
        if (!g.activeInHierarchy || g.transform.lossyScale.x == 0 || g.transform.lossyScale.y == 0) return;
        SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
        Animator animator = g.GetComponent<Animator>();
        // Two spaces of indent per depth; "(hidden)" marks a disabled SpriteRenderer and
        // "(animated)" an enabled Animator.
        Console.WriteLine(new string(' ', 2 * depth) + g.name + (sprite != null && !sprite.enabled ? " (hidden)" : "") + (animator != null && animator.enabled ? " (animated)" : ""));
        foreach (Transform child in g.transform)
            Look(child.gameObject, depth + 1);
    }
}
