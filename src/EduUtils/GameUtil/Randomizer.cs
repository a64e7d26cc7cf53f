using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Draws the numbers from min to max, max included, with no repeat until every number was
    /// drawn. An empty pool refills itself when autoReset is true; otherwise the caller refills it
    /// through randomRule.
    /// </summary>
    public class Randomizer
    {
        public RandomRule randomRule;
        private bool autoReset;

        public Randomizer(int min, int max, bool autoReset)
        {
            randomRule = new RandomRule(min, max);
            this.autoReset = autoReset;
        }

        /// <summary>
        /// false is the ordinary draw; true leaves the number in the pool.
        /// </summary>
        public int getRandom(bool repeatable = false)
        {
            if (autoReset && !randomRule.hasNumbersLeft())
            {
                randomRule.Reset();
            }
            return randomRule.draw(repeatable);
        }
    }

    /// <summary>
    /// The pool of numbers a Randomizer has not drawn yet.
    /// </summary>
    public class RandomRule
    {
        private int min;
        private int max;
        private List<int> pool = new List<int>();

        public RandomRule(int min, int max)
        {
            this.min = min;
            this.max = max;
            Reset();
        }

        public bool hasNumbersLeft()
        {
            return pool.Count > 0;
        }

        public void Reset()
        {
            pool.Clear();
            for (int i = min; i <= max; i++)
            {
                pool.Add(i);
            }
        }

        internal int draw(bool repeatable)
        {
            int index = Random.Range(0, pool.Count);
            int number = pool[index];
            if (!repeatable)
            {
                pool.RemoveAt(index);
            }
            return number;
        }
    }
}
