/*
 * Adjustment to an event chance. MatchEventGenerator adds Value to EventType's chance when the
 * current phase of play, not the player's position, equals InPosition.
 */
using System;

namespace Assets.Scripts.Models.Match.Events
{
    [Serializable]
    public class EventChanceInfluencer
    {
        public string EventType;
        public int Value;
        public Position InPosition;

        public bool ShouldInfluence(string eventType, Position position)
        {
            return (eventType == EventType && position == InPosition);
        }
    }
}
