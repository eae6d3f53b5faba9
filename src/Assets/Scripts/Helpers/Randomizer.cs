/*
 * Makes a weighted random choice: each value is added with an integer weight, and Randomize draws
 * a number below the weight total. It returns the value whose cumulative band contains that
 * number. FromDictionary adds the pairs in the dictionary's enumeration order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Helpers
{
	public static class Randomizer
	{
        public static Randomizer<T> FromDictionary<T>(Dictionary<int, T> input)
        {
            Randomizer<T> randomizer = new Randomizer<T>();
            foreach (KeyValuePair<int, T> chancePair in input)
            {
                randomizer.AddChance(chancePair.Key, chancePair.Value);
            }
            return randomizer;
        }
    }

	public class Randomizer<T>
	{
		List<int> chances;
		List<T> values;

		public Randomizer()
		{
			this.chances = new List<int>();
			this.values = new List<T>();
		}

		public void AddChance(int chance, T value)
		{
			chances.Add(chance);
			values.Add(value);
		}

		public T Randomize()
		{
			var totalChance = chances.Sum();
			var result = Random.Range(0, totalChance);
			int r = 0;
			for (var i = 0; i < chances.Count; i++)
			{
				var prob = chances[i];
				r += prob;
				// With weights 1 and 3 the total is 4, so a draw of 0 picks the first value and a
				// draw of 1 to 3 picks the second.
				if (result < r)
				{
					return values[i];
				}
			}
			// Reached, for example, when nothing has been added, since the loop then has no bands
			// to match.
			return default(T);
		}
	}
}
