/*
 * Data for one bail outcome: the chosen reason text, a time, and whether it is late.
 */
using Assets.Scripts.Database;

namespace Assets.Scripts.Models.Suggesters
{
    public class Bail
    {
        public GameText Reason;
        public int Time;
        public bool IsLate;
    }
}
