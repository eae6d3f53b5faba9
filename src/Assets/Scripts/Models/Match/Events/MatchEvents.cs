/*
 * String identifiers for match event types, used as dictionary keys and in EventType comparisons.
 * Comparison is exact and case-sensitive, so each value must be distinct.
 */
namespace Assets.Scripts.Models.Match.Events
{
    public static class MatchEvents
    {
        public const string SHOOT = "shoot";
        public const string PASS = "pass";
        public const string DRIBBLE = "dribble";
        public const string SAVE = "save";
        public const string TACKLE = "tackle";
        public const string INTERCEPTION = "interception";
        public const string FREE_KICK = "free_kick";
        public const string SECOND_YELLOW_CARD = "second_yellow_card";
        public const string YELLOW_CARD = "yellow_card";
        public const string RED_CARD = "red_card";
        public const string GOAL = "goal";
        public const string REFEREE_MISC = "referee_misc";
        public const string PLAYER_ARRIVAL = "player_arrival";
        public const string PLAYER_LEFT_MATCH = "player_left_match";
        public const string SUB = "sub";
        public const string INJURY = "injury";
        public const string MATCH_START = "match_start";
        public const string MATCH_END = "match_end";
        public const string HALF_TIME = "half_time";
        public const string BANTER = "banter";

        /// <summary>
        /// Eight event types, all on-ball actions plus free kicks and injuries. Cards, goals,
        /// substitutions, match start and end, half time and banter are not in this group.
        /// </summary>
        public static string[] EnergyDrainingEvents = new string[] { SHOOT, PASS, DRIBBLE, SAVE, TACKLE, INTERCEPTION, FREE_KICK, INJURY };
    }
}
