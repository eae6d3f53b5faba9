/*
 * Builds a five-player line-up for a match team and applies a randomly chosen formation for the
 * requested style. The constructor copies the team's players into a list. ApplyStyle picks the
 * best goalkeeper, tackler, passer, dribbler and shooter in that order, and removes each pick from
 * the list so no player is picked twice. It then applies the chosen formation to those five and
 * takes off every remaining player who is still on the field.
 */
using System.Linq;
using Assets.Scripts.Helpers;
using System.Collections.Generic;
using Assets.Scripts.Models.Match;

namespace Assets.Scripts.Models.Suggesters
{
    public class FormationSuggestion
    {
        /// <summary>
        /// One pool of formations per style; the Random helper picks one entry from the pool for
        /// each call to ApplyStyle.
        /// </summary>
        private Formation[] balancedFormations = new Formation[] {Formation.Diamond, Formation.Shaft, Formation.Y, Formation.BigBox};
        private Formation[] attackingFormations = new Formation[] { Formation.BigBox, Formation.Y };
        private Formation[] defensiveFormations = new Formation[] { Formation.Sweeper, Formation.Turtle, Formation.LittleBoxBottom, Formation.LoneStricker, Formation.Shaft };

        public FormationSuggestion(MatchTeam team, FormationStyle style = FormationStyle.Balanced)
        {
            var playersList = team.AllPlayers.Values.ToList();
            ApplyStyle(style, playersList, team);
        }

        public void ApplyStyle(FormationStyle style, List<MatchPlayer> playerList,  MatchTeam team)
        {
            // The order of picks matters because each one shrinks the list. A player who is best
            // at both goalkeeping and shooting is picked first, as goalkeeper, so the shooter slot
            // goes to the best shooter among those left.
            var playersInList = new MatchPlayer[]
            {
                GetBestPlayer(playerList, "Goalkeeping"),
                GetBestPlayer(playerList, "Tackling"),
                GetBestPlayer(playerList, "Passing"),
                GetBestPlayer(playerList, "Dribbling"),
                GetBestPlayer(playerList, "Shooting"),
            };

            // Any style other than these three applies no formation, but the take-off loop below
            // still runs.
            switch(style)
            {
                case FormationStyle.Balanced:
                    Formations.ApplyFormation(balancedFormations.Random(), playersInList, team);
                    break;
                case FormationStyle.Attacking:
                    Formations.ApplyFormation(attackingFormations.Random(), playersInList, team);
                    break;
                case FormationStyle.Defensive:
                    Formations.ApplyFormation(defensiveFormations.Random(), playersInList, team);
                    break;
            }

            // Take off the rest of the players
            foreach(var player in playerList)
            {
                if(player.IsOnField)
                {
                    team.TakeOffPlayer(player);
                }
            }
        }

        private MatchPlayer GetBestPlayer(List<MatchPlayer> players, string stat)
        {
            var player = MatchTeamUtils.GetBestPlayer(players.ToArray(), stat);
            // Removing the pick is what keeps the later stat searches from choosing the same
            // player again.
            players.Remove(player);
            return player;
        }

        private MatchPlayer GetBestPlayer(List<MatchPlayer> players)
        {
            var player = MatchTeamUtils.GetBestPlayer(players.ToArray());
            players.Remove(player);
            return player;
        }
    }
}
