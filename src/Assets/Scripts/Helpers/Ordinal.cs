/*
 * Turns a non-negative integer into its English ordinal string, such as 1st, 22nd or 113th. The
 * digits are grouped by the current culture through the "n0" format.
 */
using System;

namespace Assets.Scripts.Helpers
{
    public static class Ordinal
    {
        public static string AsOrdinal(this int number)
        {
            if (number < 0)
            {
                throw new ArgumentOutOfRangeException("number");
            }

            string returnValue = number.ToString("n0");
            // if the final two characters of the number equal 11, 12 or 13
            // then we don't need to check further
            int mod100 = number % 100;
            if (mod100 == 11 || mod100 == 12 || mod100 == 13)
            {
                return returnValue + "th";
            }

            // Only reached when the last two digits are not 11 to 13, so 21 gives "21st", while
            // 112 has already returned "112th". A 0 falls to the default and gives "0th".
            switch (number % 10)
            {
                case 1:
                    returnValue += "st";
                    break;
                case 2:
                    returnValue += "nd";
                    break;
                case 3:
                    returnValue += "rd";
                    break;
                default:
                    returnValue += "th";
                    break;
            }

            return returnValue;
        }
    }
}
