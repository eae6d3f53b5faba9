/*
 * Steps a Position value forwards, backwards or to its mirror, treating it as the integers 0 to 3.
 * The ends are clamped, so Next at 3 and Previous at 0 stay where they are.
 */
using Assets.Scripts.Models.Match;
using UnityEngine;

namespace Assets.Scripts.Helpers
{
    internal static class PhaseOfPlayHelper
    {
        public static Position Next(this Position position)
        {
            var pos = (int) position;
            pos += 1;
            return (Position) Mathf.Clamp(pos, 0, 3);
        }

        public static Position Previous(this Position position)
        {
            var pos = (int) position;
            pos -= 1;
            return (Position) Mathf.Clamp(pos, 0, 3);
        }

        public static Position Opposite(this Position position)
        {
            if(position == Position.Defence)
                return Position.Attack;

            const int positionCount = 4;
            // Mirrors as 4 minus the value, so 1 becomes 3 and 3 becomes 1. A value of 0 would
            // give 4, which the clamp turns into 3.
            var pos = positionCount - (int)position;
            return (Position)Mathf.Clamp(pos, 0, 3);
        }
    }
}
