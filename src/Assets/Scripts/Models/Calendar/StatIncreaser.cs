/*
 * Turns each player's recorded match actions into experience after a match day, and gives every
 * player a flat attendance bonus. HandleMatchDayComplete walks both teams of every match. For each
 * player, each MatchRecord key found in eventTypesToStats is multiplied by its modifier from
 * valueToXpModifiers. The result is truncated to an int and added to the mapped stat.
 */
using System.Collections.Generic;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match;
namespace Assets.Scripts.Models.Calendar { 
    public static class StatIncreaser
    {
        /// <summary>
        /// Record keys not listed here are ignored; both pitch-time keys feed Stamina.
        /// </summary>
        private readonly static Dictionary<string, string> eventTypesToStats = new Dictionary<string, string>()
        {
            {"dribble", "Dribbling"},
            {"shoot", "Shooting"},
            {"tackle", "Tackling"},
            {"save", "Goalkeeping"},
            {"pass", "Passing"},
            {"banter", "Banter"},
            {"seconds-on-pitch", "Stamina" },
            {"seconds-on-pitch-on-high-workrate", "Stamina" },
        };
        
        /// <summary>
        /// XP per recorded unit. Examples: 3 shots give 3 × 5 = 15 XP; 500 seconds on pitch give
        /// 500 × 5/250 = 10 XP; 500 high-workrate seconds give 500 × 0.03 = 15 XP.
        /// </summary>
        public readonly static Dictionary<string, float> valueToXpModifiers = new Dictionary<string, float>()
        {
            {"dribble", 5},
            {"shoot", 5},
            {"tackle", 5},
            {"save", 5},
            {"pass", 5},
            {"banter", 5},

            {"seconds-on-pitch", 5f/250f },
            {"seconds-on-pitch-on-high-workrate", 0.03f },
        };

        /// <summary>
        /// Each of these stats gets 2 XP for every player in AllPlayers, whether or not that player
        /// recorded any actions.
        /// </summary>
        private readonly static string[] statsThatIncreaseWithMatchAttendence = {
            "Dribbling",
            "Shooting",
            "Goalkeeping",
            "Tackling",
            "Passing",

            "Stamina",
            "Banter"
        };

        public static void HandleMatchDayComplete(IMatch[] matches)
        {
            foreach (IMatch match in matches)
            {
                IncrementTeamStats(match.HomeTeam);
                IncrementTeamStats(match.AwayTeam);
            }
        }

        private static void IncrementTeamStats(MatchTeam team)
        {
            foreach (MatchPlayer matchPlayer in team.AllPlayers.Values)
            {
                var matchRecords = matchPlayer.MatchRecord;
                foreach (string evt in matchRecords.Keys)
                {
                    if (eventTypesToStats.ContainsKey(evt))
                    {
                        string skill = eventTypesToStats[evt];
                        int amount = matchRecords[evt];
                        // Each key in eventTypesToStats must also be in valueToXpModifiers, or the
                        // indexer throws KeyNotFoundException. The int cast truncates: 49 seconds
                        // × 0.02 = 0.98 becomes 0.
                        float xpAmmount = amount * valueToXpModifiers[evt];
                        matchPlayer.Player.Stats[skill].AddXP((int)xpAmmount);
                    }
                }
                //Now add attendence xp
                foreach (string skill in statsThatIncreaseWithMatchAttendence)
                {
                    matchPlayer.Player.Stats[skill].AddXP(2);
                }
            }
        }


    }
}
