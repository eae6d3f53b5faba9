/*
 * Builds up each player's banter level during a match. Every event with a primary player, except a
 * banter event, adds a random 5 to 15 points to that player, with 15 more for a goalkeeper. Every
 * tick also adds a small random amount to each side's goalkeeper on the pitch.
 */
using Assets.Scripts.Models.Match.Events;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Models.Match.Observers
{
    public class BanterObserver : MatchObserver
    {
        public BanterObserver() {
        }

        public override void HandleMatchEvent(MatchEvent evt)
        {
            MatchPlayer primaryPlayer = evt.PrimaryPlayer;

            // Banter events are skipped, so the banter event that OpponentObserver fires once a
            // level reaches 100 does not raise the level again.
            if (primaryPlayer == null || evt.EventType == "banter")
                return;

            float increment = UnityEngine.Random.Range(5f, 15f);
            // A goalkeeper's gain from an event lies between 20 and 30 instead.
            if (primaryPlayer.Position == Position.Goalkeeper)
                increment += 15f;
            primaryPlayer.BanterLevel += increment;
        }

        public override void HandleMatchTick(int currentMatchTime)
        {
            MatchPlayer awayGoalkeeper = match.AwayTeam.PlayersOnField.FirstOrDefault(x => x.Position == Position.Goalkeeper);
            MatchPlayer homeGoalkeeper = match.HomeTeam.PlayersOnField.FirstOrDefault(x => x.Position == Position.Goalkeeper);

            if(homeGoalkeeper != null)  
                homeGoalkeeper.BanterLevel += UnityEngine.Random.Range(.05f, .015f);
            if(awayGoalkeeper != null)
                awayGoalkeeper.BanterLevel += UnityEngine.Random.Range(.05f, .015f);
        }

        private float GetAverageBanter(MatchTeam team)
        {
            int total = team.PlayersOnField.Sum(p => p.Player.Banter);
            return total / team.PlayersOnField.Count;
        }
    }
}
