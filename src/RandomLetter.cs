/*
 * Returns a random character: a space 10% of the time, an uppercase letter 9%, and a lowercase
 * letter 81%.
 */
using System;
using UnityEngine;
using Random = System.Random;

internal static class RandomLetter
{
    private static readonly Random _random = new Random();
    public static char GetLetter()
    {
        // The letter offset is drawn first and used by both letter cases, ranging from 0 to 25.
        var rnd = _random.Next(0, 26);

        if (UnityEngine.Random.value <= 0.1f)
        {
            return ' ';
        }
        if (UnityEngine.Random.value <= 0.1f)
        {
            return (char) ('A' + rnd);
        }
        return (char) ('a' + rnd);
    }
}
