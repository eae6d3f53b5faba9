/*
 * Weight for one event type that can't be changed after it is built. MatchEventGenerator adds
 * influencer values to Chance and passes the total to Randomizer.AddChance.
 */
namespace Assets.Scripts.Models.Match.Events
{
    public class EventChance
    {
        public EventChance(int chance, string eventType)
        {
            EventType = eventType;
            Chance = chance;
        }

        public string EventType { get; private set; }

        public int Chance { get; private set; }
    }
}
