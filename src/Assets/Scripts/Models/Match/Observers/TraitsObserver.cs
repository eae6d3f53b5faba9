/*
 * Applies trait effects during a match. For every event with a primary player, each configured
 * trait whose key matches one of that player's major trait names has its outcome influencers run
 * on the event. SetUp also schedules a second-wind event at three quarters of the match length,
 * such as 4050 of 5400. When that event comes through, every player in either squad holding the
 * trait named "Second Wind" gains 45 energy.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Config;
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match.Events;

namespace Assets.Scripts.Models.Match.Observers
{
    public class TraitsObserver : MatchObserver
    {
        public const string SECOND_WIND = "second_wind";

        /// <summary>
        /// Read once, when the observer is constructed.
        /// </summary>
        private TraitConfiguration configs = GenericSingleton<TraitConfiguration>.Instance;

        public TraitsObserver() {
        }

        public override void SetUp(IMatch match)
        {
            base.SetUp(match);
            match.ScheduleEvent(new MatchEvent(SECOND_WIND), (int)(match.Config.Length * 0.75));

        }

        public override void HandleMatchEvent(MatchEvent evt)
        {
            if (evt.PrimaryPlayer != null)
            {
                var primaryPlayer = evt.PrimaryPlayer;
                var playerTraits = primaryPlayer.Player.MajorTraits;
                var ownedTraits = playerTraits.Select(t => t.Name);
                var allInfluencers = configs.Traits.Where(t => ownedTraits.Contains(t.Key)).SelectMany(t => t.Value.OutcomeInfluencers);

                foreach(var influencer in allInfluencers) { 
                    influencer.Influence(evt, evt.PrimaryPlayer, match);
                }
            }
                

            if (evt.EventType == SECOND_WIND)
            {
                HandleSecondWind();
            }

        }

        public override void HandleMatchEnd()
        {
            //NA
        }

        public override void HandleMatchTick(int currentMatchTime)
        {
            //NA
        }

        private void HandleSecondWind()
        {
            //boost the energy of players with the trait, this will boost their performance towards the end of the game.
            List<Player> allPlayers = new List<Player>(match.HomeTeam.AllPlayers.Keys);
            allPlayers.AddRange(match.AwayTeam.AllPlayers.Keys);
            // Matched by the trait's display name, which differs from the SECOND_WIND event type
            // string.
            var playersWithSecondWind = allPlayers.Where(x => x.MajorTraits.Exists(mt => mt.Name == "Second Wind"));

            foreach (Player p in playersWithSecondWind)
            {
                // Adds to the Player record directly, with no upper limit applied here.
                p.Energy += 45;
            } 
        }
    }

}
