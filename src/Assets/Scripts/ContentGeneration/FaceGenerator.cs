/*
 * Produces random face descriptions by picking an index for each face part and a hair and skin
 * colour from fixed hex lists. Each instance builds its own part-count and colour tables.
 * GetColorIndex maps a stored colour string back to its position in those lists.
 */
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.ContentGeneration
{
    public class FaceGenerator
    {
        public const int FACE_COUNT = 4;
        public const int EYE_COUNT = 6;
        public const int MOUSTACHE_COUNT = 3;
        public const int BEARD_COUNT = 4;
        public const int HAIR_COUNT = 7;
        public readonly Dictionary<string, int> items;
        public Dictionary<string, string[]> Colors;

        public FaceGenerator()
        {
            items = new Dictionary<string, int>()
            {
                {"Face", FACE_COUNT }, { "Eyes", EYE_COUNT }, { "Moustache", MOUSTACHE_COUNT }, { "Beard", BEARD_COUNT}, { "Hair", HAIR_COUNT } };

            // Entries are six-digit hex strings, matched exactly and case-sensitively by
            // GetColorIndex.
            Colors = new Dictionary<string, string[]>()
            {
                {"Face", new string[] {"F9D5A5", "F0A96B", "DBA583", "A86D4F", "FDDAC6" } },
                {"Hair", new string[] {"2C3E50","C49E6D", "9D7E62", "835B44", "533B33", "050507", "E3E3E8", "5D5D66", "BC5B1B" } }
            };

        }

        /// <summary>
        /// Linear search that returns the first matching index, or -1 if the colour is absent; a
        /// name other than Face or Hair throws KeyNotFoundException.
        /// </summary>
        public int GetColorIndex(string name, string color)
        {
            for (int i = 0; i < Colors[name].Length; i++)
            {
                var c = Colors[name][i];
                if (color == c)
                {
                    return i;
                }
            }
            return -1;
        }

        public FaceData Generate()
        {
            return new FaceData()
            {
                FaceID = RandomPart(FACE_COUNT -1) +1,
                EyesID = RandomPart(EYE_COUNT -1) + 1,
                MoustacheID = RandomPart(MOUSTACHE_COUNT),
                BeardID = RandomPart(BEARD_COUNT),
                HairID = RandomPart(HAIR_COUNT),
                HairColor = CollectionRandomizer.Random(Colors["Hair"]),
                SkinColor = CollectionRandomizer.Random(Colors["Face"])
            };
        }

        /// <summary>
        /// Unity's integer Range excludes its upper bound, so this returns 0 to max inclusive:
        /// FaceID is 1 to 4, EyesID 1 to 6, MoustacheID 0 to 3, BeardID 0 to 4 and HairID 0 to 7.
        /// </summary>
        private int RandomPart(int max)
        {
            return UnityEngine.Random.Range(0, max + 1);
        }

     
    }
}
