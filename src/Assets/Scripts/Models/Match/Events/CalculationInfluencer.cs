/*
 * Holds a Value tied to an event type and a position. ShouldInfluence is true only when both
 * match, using exact, case-sensitive string equality.
 */
using System;

namespace Assets.Scripts.Models.Match.Events
{
    [Serializable]
    public class CalculationInfluencer
    {
        public int Value;
        public string EventType;
        public Position InPosition;

        public bool ShouldInfluence(string eventType, Position position)
        {
            return (eventType == EventType && position == InPosition);
        }
    }
}
