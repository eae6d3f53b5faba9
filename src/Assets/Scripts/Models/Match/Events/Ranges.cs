/*
 * Mutable pair of integer bounds, for example Range(20, 100) in DifficultyRanges. It does not
 * check that Min ≤ Max.
 */
using System;

namespace Assets.Scripts.Models.Match.Events
{
    class Range
    {
        public Range(int min, int max)
        {
            Min = min;
            Max = max;
        }

        public int Min { get; set; }
        public int Max { get; set; }
    }
}
