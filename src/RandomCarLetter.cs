using UnityEngine;
using System;

static class RandomCarLetter
{
    private static System.Random _random = new System.Random();
    public static char GetLetter()
    {
        // Next's upper bound is exclusive, so num is 0 to 25.
        int num = _random.Next(0, 26); // Zero to 25
        // Adding 65 gives an uppercase 'A' through 'Z'.
        char let = (char)(65 + num);

        return let;
    }
}
