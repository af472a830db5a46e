// A few lines each for the plain library parts, printing what they return.
using System;
using SimpleJSON;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Writes under "best score" but reads "best_score" (fallback "0") and checks Exists on the
        // spaced name, so the three prints show how the two spellings relate.
        AndroidSecondaryStorage.SetKey("best score", "42");
        Console.WriteLine("GetKey(\"best_score\"): " + AndroidSecondaryStorage.GetKey("best_score", "0"));
        Console.WriteLine("Exists(\"best score\"): " + AndroidSecondaryStorage.Exists("best score"));
        Console.WriteLine("GetKey(\"unknown\"): " + AndroidSecondaryStorage.GetKey("unknown", "default"));

        // An empty key, then an assignment at index 10 of a one-item array; the print shows the
        // count that results and what sits at index 7.
        var array = new JSONArray();
        array.Add("", new JSONArray());
        array[10] = new JSONArray();
        Console.WriteLine("JSONArray: " + array + " with " + array.Count + " items; array[7] is " + array[7].GetType().Name);

        var parent = new GameObject("parent").AddComponent<SpriteRenderer>();
        var child = new GameObject("child").AddComponent<SpriteRenderer>();
        child.transform.parent = parent.transform;
        // The child is made inactive first, so its printed alpha and red show whether
        // SetColorWithChildren reaches inactive children.
        child.gameObject.SetActive(false);
        parent.SetColorWithChildren(new Vector4(1, 0, 0, 1));
        Console.WriteLine("SetColorWithChildren: child alpha " + child.color.a + ", red " + child.color.r);
    }
}
