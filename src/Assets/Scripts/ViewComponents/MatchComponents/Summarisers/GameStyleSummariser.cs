/*
 * Comments on the style of play once enough successful passes, tackles, shots or free kicks have
 * been seen. Every event is fed to four observations. Match ticks run down a shared cooldown
 * tracker one unit at a time. A request picks a random observation that has reached its count and
 * is not cooling down. It then places that observation on a 600-unit cooldown and returns its
 * text.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.ViewComponents.MatchComponents.Summarisers
{

    public class GameStyleSummariser : AbstractSummariser
    {
        /// <summary>
        /// Each observation is built with this count of 4, passed to Observation.Success with its
        /// text key.
        /// </summary>
        const int EVENT_COUNT = 4;
        const int OBSERVATION_COOLDOWN = 600; //seconds of match time

        CooldownTracker cooldowns;
        List<Observation> observations;

        public override void Init(MatchModel match)
        {
            base.Init(match);

            cooldowns = new CooldownTracker();
            observations = new List<Observation>();
            observations.AddRange(new[] {
                Observation.Success("pass", EVENT_COUNT, "game_style_passing_observation"),
                Observation.Success("tackle", EVENT_COUNT, "game_style_tackling_observation"),
                Observation.Success("shoot", EVENT_COUNT, "game_style_shooting_observation"),
                Observation.Success("free_kick", EVENT_COUNT, "game_style_free_kicks_observation"),
            });

        }

        public override void HandleMatchEvent(MatchEvent evt)
        {
            observations.ForEach(o => o.Track(evt));
        }

        public override void HandleMatchTick()
        {
            // One unit per tick, so OBSERVATION_COOLDOWN only equals seconds when one tick is one
            // match second.
            cooldowns.DecreaseCooldowns(1);
        }

        public override Summary RequestSummary()
        {
            var summaries = GetPossibleSummaries();
            var random = summaries.Random();
            // When Random yields null, nothing is put on cooldown and null is returned.
            if (random != null)
            {
                // The cooldown starts before the text is built, so the same observation cannot be
                // picked again for 600 ticks.
                cooldowns.Use(random, OBSERVATION_COOLDOWN);
                string text = MatchTextProvider.Instance.GetText(random.TriggerEvent);
                return new Summary { Text = text, Color = UnityEngine.Color.white, Type = SummaryType.GameStyleSummary };
            }
            return null;
        }

        private List<Observation> GetPossibleSummaries()
        {
            return observations.Where(o => o.IsAmountReached && !cooldowns.IsOnCooldown(o)).ToList();
        }

        public override bool CanSummarise()
        {
            // Uses the same filter as RequestSummary, so a true result means a request can pick an
            // observation.
            return GetPossibleSummaries().Count > 0;
        }

    }
}
