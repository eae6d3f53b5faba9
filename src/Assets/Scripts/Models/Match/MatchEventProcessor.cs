/*
 * Resolves one processable match event into a random difficulty and a random quality, passes both
 * to the event's arguments, and returns the outcome configured for the event type and its success
 * flag. Difficulty comes from the two teams' overall ratings. Quality starts from the primary
 * player's stat for the event, raised by team momentum and by matching trait influencers, and its
 * lower bound drops as the player's energy falls. The class holds no state besides its constants.
 */
using UnityEngine;
using System;
using System.Linq;
using Assets.Scripts.Database;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.Helpers;

namespace Assets.Scripts.Models.Match
{
    public class MatchEventProcessor
    {
        private const float DIFFICULTY_CENTER_POINT = 0.2f;
        private const int DIFFICULTY_OFFSET = 5;
        private const float DIFFICULTY_RANGE = 0.35f;

        private const int QUALITY_OFFSET = 5;
        private const float QUALITY_RANGE = 0.35f;

        private const int ENERGY_DRAIN_INCREMENTS = 4;
        private const int ENERGY_DRAIN_PER_INCREMENT = 5;

        private const int MAX_MOMENTUM_EFFECT = 10;

        public MatchEventResult Process(MatchEvent evt, int teamQuality, int oppositionTeamQuality)
        {
            // Difficulty depends only on the two overalls, so it is rolled before any
            // player-specific adjustments.
            float difficulty = GenerateDifficulty(teamQuality, oppositionTeamQuality);
            int statValue = GetPlayerStatValue(evt);

			TraitConfiguration traitConfiguration = GenericSingleton<TraitConfiguration>.Instance;
			var ownedTraits = evt.PrimaryPlayer.Player.MajorTraits.Select(t => t.Name);
			// Keeps influencers from trait definitions whose key matches one of the player's major
			// trait names and that apply to this event type and the player's position; their
			// values are added to the stat unclamped.
			var eventInfluencers = traitConfiguration.Traits
				.Where(t => ownedTraits.Contains(t.Key))
				.SelectMany(t => t.Value.CalculationInfluencers)
				.Where(i => i.ShouldInfluence(evt.EventType, evt.PrimaryPlayer.Position));

			statValue += eventInfluencers.Sum(influencer => influencer.Value);

            float quality = GenerateQuality(statValue, evt.PrimaryPlayer.Player.Energy);

            // The cast throws InvalidCastException if the event's args are any other type, so only
            // processable events may reach this method.
            ProcessableMatchEventArgs args = (ProcessableMatchEventArgs)evt.Args;
            args.NotifyProcessResults(difficulty, quality);

            // Success is read only after NotifyProcessResults has received the rolled difficulty
            // and quality.
            return EventConfig.Outcomes[evt.EventType][args.Success];
        }

        /// <summary>
        /// The range centres on a point 20% of the way from the team's overall towards the
        /// opposition's, widened by 5 plus 35% of that point. Example: 50 against 60 gives target
        /// 52, min floor(28.8)=28, max ceil(75.2)=76.
        /// </summary>
        private static float GenerateDifficulty(int teamQuality, int oppositionTeamQuality)
        {
            int qualityDiff = oppositionTeamQuality - teamQuality;
            float target = teamQuality + qualityDiff * DIFFICULTY_CENTER_POINT;

            float min = Mathf.Floor(target - DIFFICULTY_OFFSET - target * DIFFICULTY_RANGE);
            float max = Mathf.Ceil(target + DIFFICULTY_OFFSET + target * DIFFICULTY_RANGE);

            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// Each bound is clamped to 1..99 before rounding. Example: stat 60 gives 34..86; at energy
        /// 60 the minimum drops by 5 to 29. The minimum is then kept within 1..max.
        /// </summary>
        private static float GenerateQuality(int statValue, float playerEnergy = 100f)
        {
            int min = (int) Mathf.Floor(Mathf.Clamp(statValue - QUALITY_OFFSET - (statValue * QUALITY_RANGE), 1, 99));
            int max = (int) Mathf.Ceil(Mathf.Clamp(statValue + QUALITY_OFFSET + (statValue * QUALITY_RANGE), 1, 99));

            min -= EnergyEffect(playerEnergy);
            min = Mathf.Clamp(min, 1, max);

            return RandomUtils.BellCurveRandom(min, max, 1);
        }

        private static int GetPlayerStatValue(MatchEvent evt)
        {
            int statValue = evt.PrimaryPlayer.Player.GetStatValue(EventConfig.Stats[evt.EventType]);
            statValue = MomentumEffect(statValue, evt.PrimaryPlayer.Team.Momentum);

            return statValue;
        }

        /// <summary>
        /// Integer division, so momentum 0..100 adds 0..10. Example: momentum 55 adds 550/100 = 5.
        /// </summary>
        private static int MomentumEffect(int statValue, int momentum)
        {
            statValue += (momentum * MAX_MOMENTUM_EFFECT) / 100;
            return statValue;
        }

        /// <summary>
        /// One 5-point penalty per full 25 energy below 100: energy 100 gives 0, 74 gives 5, and
        /// the floor of 1 gives 15.
        /// </summary>
        private static int EnergyEffect(float playerEnergy)
        {
            int increments = Mathf.FloorToInt((100 - playerEnergy) / 25);

            return increments * ENERGY_DRAIN_PER_INCREMENT;
        }
    }
}
