/*
 * Extension methods for picking a random element and for making a shuffled copy of a list, both
 * using UnityEngine.Random.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace Assets.Scripts.Helpers
{
		static class CollectionRandomizer
		{
			public static T Random<T>(this IEnumerable<T> collection)
			{
				if (collection.Count() > 0)
				{
					// Range with int arguments excludes the maximum, so the index runs from 0 to
					// Count - 1. Count and ElementAt may each enumerate the collection.
					var randomIndex = UnityEngine.Random.Range(0, collection.Count());
					return collection.ElementAt(randomIndex);
				}

				throw new Exception("Cannot pick a random element from a collection with no items");
			}

			/// <summary>
		/// Non-destructively shuffles elements in an IList
		/// useful for distributing quests, sampling etc.
		/// </summary>
		/// <param name="inputList">Input list.</param><typeparam name="T">Generic parameter.</typeparam>
		public static List<T> Shuffle<T>(this IList<T> inputList)
			{
				var collection = inputList.ToList();

				var listCount = collection.Count;
				while (listCount > 1)
				{
						listCount--;
						// This is a Fisher–Yates step, with k between 0 and listCount inclusive.
						// With 3 items, index 2 swaps with any of 0 to 2, then index 1 swaps with
						// 0 or 1.
						var k = UnityEngine.Random.Range(0, listCount + 1);
						
						var value = collection[k];
						collection[k] = collection[listCount];
						collection[listCount] = value;
				}
				return collection;
			}
		}
}
