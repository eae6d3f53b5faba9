/*
 * Helpers for bell-curve random integers, comma-separated integer lists and RGBA hex colours.
 * BellCurveRandomAroundPoint turns a centre and a fraction into bounds for BellCurveRandom. The
 * colour methods share private converters, with two hex digits per channel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Helpers
{
    public static class RandomUtils
    {
        private const int BELL_CURVE_DRAWS = 3;

        /// <summary>
        /// A whole number in [min, max] drawn from a bell curve: the average of several uniform draws.
        /// A higher magnitude takes more draws, which narrows the curve around the middle.
        /// </summary>
        public static int BellCurveRandom(int min, int max, float magnitude)
        {
            // For example, magnitude 2 gives 6 draws, and 0 or less still gives 1 draw, which is a
            // flat spread.
            int draws = Math.Max(1, Mathf.RoundToInt(BELL_CURVE_DRAWS * magnitude));

            float sum = 0f;
            for (int i = 0; i < draws; i++)
            {
                sum += UnityEngine.Random.Range(0f, 1f);
            }
            float average = sum / draws;

            // Maps the average onto max - min + 1 equal buckets: min 1, max 10 and average 0.55
            // give 1 + floor(5.5) = 6. An average of exactly 1 gives max + 1, which the clamp
            // pulls back.
            int value = min + (int)Math.Floor(average * (max - min + 1));
            return Mathf.Clamp(value, min, max);
        }

        /// <summary>
        /// A bell curve value around point, within point * range either side of it.
        /// </summary>
        public static int BellCurveRandomAroundPoint(int point, float range, float magnitude)
        {
            // For example, point 50 and range 0.2 give spread 10, so the bounds are 40 to 60.
            int spread = Mathf.RoundToInt(point * range);
            return BellCurveRandom(point - spread, point + spread, magnitude);
        }

        public static List<int> FromCSVInt(string csv)
        {
            if (string.IsNullOrEmpty(csv))
            {
                return new List<int>();
            }
            // A blank or non-numeric entry, such as the one after a trailing comma, makes
            // int.Parse throw.
            return csv.Split(',').Select(int.Parse).ToList();
        }

        public static string ToCSV(this IEnumerable<int> values)
        {
            return string.Join(",", values.Select(v => v.ToString()).ToArray());
        }

        public static string ColorToHex(Color color)
        {
            return ToHexByte(color.r) + ToHexByte(color.g) + ToHexByte(color.b) + ToHexByte(color.a);
        }

        public static Color HexToColor(this string hex)
        {
            float r = FromHexByte(hex, 0);
            float g = FromHexByte(hex, 2);
            float b = FromHexByte(hex, 4);
            // Needs at least six hex digits with no leading #, and alpha defaults to opaque.
            float a = hex.Length >= 8 ? FromHexByte(hex, 6) : 1f;
            return new Color(r, g, b, a);
        }

        public static string ConvertStringArrayToString(string[] array, string separator)
        {
            return string.Join(separator, array);
        }

        private static string ToHexByte(float channel)
        {
            // For example, 0.5 gives 128, written as 80; values outside 0..1 are clamped first.
            return Mathf.RoundToInt(Mathf.Clamp(channel, 0f, 1f) * 255).ToString("X2");
        }

        private static float FromHexByte(string hex, int start)
        {
            return byte.Parse(hex.Substring(start, 2), NumberStyles.HexNumber) / 255f;
        }
    }
}
