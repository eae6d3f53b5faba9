/*
 * Extension mapping each of the four named Position values to a short display label; any other
 * value, such as an undefined cast, returns an empty string.
 */
using System;

namespace Assets.Scripts.Models.Match {
    public static class PositionUtils {
        public static string ToShortString(this Position position) {
            switch(position) {
                case Position.Goalkeeper: return "GK";
                case Position.Defence: return "DEF";
                case Position.Midfield: return "MID";
                case Position.Attack: return "ATT";
                default: return String.Empty;
            }
        }
    }
}
