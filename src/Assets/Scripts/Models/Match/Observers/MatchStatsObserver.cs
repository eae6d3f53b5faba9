/*
 * Keeps running match counts in the MatchRecord dictionaries of teams and players. Each tick
 * credits possession to the attacking team and adds on-pitch time, plus high work-rate time, to
 * every player on the field. Each event with a primary player adds one to a counter named after
 * the event type, with extra counters for shots on target and fouls. It also seeds a form value of
 * 50 for every player of both squads.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Database;
using Assets.Scripts.Models.Match.Events;

namespace Assets.Scripts.Models.Match.Observers
{
    /// <summary>
    /// Tracks Stats for the match incrementally such as posession, shots, fouls, etc.
    /// </summary>
    public class MatchStatsObserver : MatchObserver
    {
        public Dictionary<MatchPlayer, float> formValues;

        public MatchStatsObserver() {

        }

        public override void SetUp(IMatch match)
        {
            base.SetUp(match);

            // Each player must appear once across both squads, since Dictionary.Add throws on a
            // repeated key.
            formValues = new Dictionary<MatchPlayer, float>();
            AddPlayers(match.HomeTeam.AllPlayers.Values.ToArray());
            AddPlayers(match.AwayTeam.AllPlayers.Values.ToArray());
        }

        public override void HandleMatchTick(int currentMatchTime)
        {
            if (!match.AttackingTeam.MatchRecord.ContainsKey("posession"))
            { match.AttackingTeam.MatchRecord["posession"] = 0; }

            match.AttackingTeam.MatchRecord["posession"]++;

            IEnumerable<MatchPlayer> playingPlayers = match.HomeTeam.PlayersOnField.Concat(match.AwayTeam.PlayersOnField);

            foreach(MatchPlayer player in playingPlayers)
            {
                IncrementMatchRecord(player, "seconds-on-pitch");

                if (player.HighWorkRate)
                {
                    IncrementMatchRecord(player, "seconds-on-pitch-on-high-workrate");
                }
            }
        }

        public override void HandleMatchEvent(MatchEvent evt)
        {
            MatchPlayer primaryPlayer = evt.PrimaryPlayer;

            if (primaryPlayer != null)
            {

                IncrementMatchRecord(primaryPlayer, evt.EventType);

                switch (evt.EventType)
                {
                    case "shoot":
                        {
                            // Shoot events must carry ProcessableMatchEventArgs or this cast
                            // throws. A successful shot is also counted as on target.
                            if (((ProcessableMatchEventArgs)evt.Args).Success)
                            {
                                IncrementMatchRecord(evt.PrimaryPlayer, "shots-on-target");
                            }
                            break;
                        }
                    // These three event types are the referee outcomes sent by RefObserver for a
                    // foul, so each adds to the player's foul count as well as to its own counter.
                    case "free_kick":
                    case "yellow_card":
                    case "red_card":
                        {
                            IncrementMatchRecord(primaryPlayer, "fouls");
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Creates the counter at zero on first use, so a key exists only once something has
        /// happened; a missing key means zero.
        /// </summary>
        private void IncrementMatchRecord(MatchPlayer player, string key)
        {
            if (!player.MatchRecord.ContainsKey(key))
            {
                player.MatchRecord[key] = 0;
            }

            player.MatchRecord[key]++;
        }

        public override void HandleMatchEnd()
        {

        }

        private void AddPlayers(MatchPlayer[] players) {
            foreach(var player in players) {
                formValues.Add(player, 50F);
            }
        }
    }
}
