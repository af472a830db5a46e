// Stand-in for the maker's utility library, game part (EduUtils.GameUtil): randomizers, lives,
// serializable arrays, a launch helper, grid coordinates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EduUtils.GameUtil
{
    // Deals whole numbers from min to max inclusive.
    public class Randomizer
    {
        readonly bool refillWhenEmpty;
        public RandomizerRules.Unique randomRule { get; }

        public Randomizer(int min, int max, bool refillWhenEmpty = false) : this(new RandomizerRules.Unique(), min, max, refillWhenEmpty)
        {
        }

        Randomizer(RandomizerRules.Unique rule, int min, int max, bool refillWhenEmpty)
        {
            rule.min = min;
            rule.max = max;
            rule.Reset();
            randomRule = rule;
            this.refillWhenEmpty = refillWhenEmpty;
        }

        // keepInPool deals the number without using it up.
        public int getRandom(bool keepInPool = false)
        {
            if (refillWhenEmpty && !randomRule.hasNumbersLeft()) randomRule.Reset();
            return randomRule.Next(keepInPool);
        }

        // Deals indexes into items under the rule T.
        public static Randomizer CreateRandomizer<T>(IList items) where T : RandomizerRules.Unique, new()
        {
            return new Randomizer(new T(), 0, items.Count - 1, false);
        }
    }

    public class RandomizerRules
    {
        // Each number once until Reset.
        public class Unique
        {
            internal int min, max;
            List<int> left;

            public bool hasNumbersLeft() { return left.Count > 0; }
            public void Reset() { left = Enumerable.Range(min, Math.Max(0, max - min + 1)).ToList(); }

            internal virtual int Next(bool keepInPool)
            {
                if (left.Count == 0) throw new InvalidOperationException("No numbers left: call randomRule.Reset() first.");
                int i = UnityEngine.Random.Range(0, left.Count), number = left[i];
                if (!keepInPool) left.RemoveAt(i);
                return number;
            }
        }

        // Any number but the one dealt last, for ever.
        public class SemiRandom : Unique
        {
            int? last;

            internal override int Next(bool keepInPool)
            {
                var choices = Enumerable.Range(min, max - min + 1).Where(n => n != last || min == max).ToList();
                last = choices[UnityEngine.Random.Range(0, choices.Count)];
                return last.Value;
            }
        }
    }

    // The lives are its children; the active ones are left.
    public class LifeHUD : MonoBehaviour
    {
        public int decreaseLifes()
        {
            var alive = transform.children.Where(c => c.gameObject.activeSelf).ToList();
            if (alive.Count > 0) alive.Last().gameObject.SetActive(false);
            return Math.Max(0, alive.Count - 1);
        }
    }

    [Serializable]
    public class MultiDimensionalGameObjectArray
    {
        public GameObject[] elements;
        public int Length { get { return elements.Length; } }
    }

    [Serializable]
    public class MultiDimensionalIntArray
    {
        public int[] elements;
    }

    public static class Geom
    {
        // Launches obj from rest toward to: force pushes a body of mass 1 for one physics step.
        public static void launchObj(GameObject obj, Vector3 from, Vector3 to, float force)
        {
            obj.GetComponent<Rigidbody2D>().velocity = force * Time.deltaTime * ((Vector2)(to - from)).normalized;
        }
    }

    public static class CoordinateUtils
    {
        public const int UP = 0, RIGHT = 1, DOWN = 2, LEFT = 3;
    }

    // rows x cols cells from its children, row by row: grid[row][col].
    public class GridRep : MonoBehaviour
    {
        public int rows, cols;

        public GameObject[] this[int row]
        {
            get { return transform.children.Skip(row * cols).Take(cols).Select(t => t.gameObject).ToArray(); }
        }
    }
}
