using UnityEngine;
using System;

static class RandomCarLetter
{
    private static System.Random _random = new System.Random();
    public static char GetLetter()
    {
        // Next's upper bound is exclusive, so num is 0 to 25.
        int num = _random.Next(0, 26); // Zero to 25
        // Adding it to 'A' gives an uppercase 'A' through 'Z'.
        return (char)('A' + num);
    }
}
