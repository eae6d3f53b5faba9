/*
 * Applies the player observation scheme to whole teams: home and away each get three Observation
 * objects, fed by events whose primary player belongs to that team. There is no team cooldown,
 * only a cooldown per observation, so a team can be reported again as soon as another of its
 * observations is eligible. Text is looked up by the observation's trigger key and filled in with
 * the team name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.Database;

namespace Assets.Scripts.ViewComponents.MatchComponents.Summarisers
{
	public class TeamObserverSummariser : AbstractSummariser
	{
		private const int EVENT_COUNT = 4;
		private const int OBSERVATION_COOLDOWN = 600;

		CooldownTracker cooldowns;

		Dictionary<MatchTeam, List<Observation>> observationsByTeam = new Dictionary<MatchTeam, List<Observation>>();

		public TeamObserverSummariser()
		{
		}

		public override void Init(MatchModel match)
		{
			base.Init(match);
			cooldowns = new CooldownTracker();

			MatchTeam[] teams = new MatchTeam[] { match.HomeTeam, match.AwayTeam };
			foreach (MatchTeam team in teams)
			{
				List<Observation> observations = new List<Observation>();
				observations.AddRange(new Observation[]
				{
					Observation.Success("pass", EVENT_COUNT, "team_good_passing_observation"),
					Observation.Fail("pass", EVENT_COUNT, "team_poor_passing_observation"),
					Observation.Success(new string[]{"tackle", "interception" }, EVENT_COUNT, "team_getting_stuck_in_observation")
				});

				observationsByTeam.Add(team, observations);
			}
		}

		public override void HandleMatchEvent(MatchEvent evt)
		{
			if (evt.PrimaryPlayer != null)
			{
				// The player's Team must be the same HomeTeam or AwayTeam instance used in Init,
				// or the indexer throws KeyNotFoundException.
				observationsByTeam[evt.PrimaryPlayer.Team].ForEach(o => o.Track(evt));
			}
		}

		public override void HandleMatchTick()
		{
			cooldowns.DecreaseCooldowns(1f);
		}

		public override Summary RequestSummary()
		{
			Dictionary<MatchTeam, List<Observation>> summaries = GetPossibleSummaries();
			MatchTeam team = summaries.Keys.ToList().Random();

			Observation obs = summaries[team].Random();
			if (obs != null)
			{
				// Only the observation goes on cooldown; the same team can still be picked for a
				// different observation.
				cooldowns.Use(obs, OBSERVATION_COOLDOWN);
				string text = GenericSingleton<MatchTextProvider>.Instance.GetText(obs.TriggerEvent, team.Team.Name);
				return new Summary() { Text = text, Color = team.TeamColor, Type = SummaryType.TeamObservationSummary };
			}
			return null;
		}

		private Dictionary<MatchTeam, List<Observation>> GetPossibleSummaries()
		{
			Dictionary<MatchTeam, List<Observation>> summaries = new Dictionary<MatchTeam, List<Observation>>();

			List<MatchTeam> shuffledTeams = observationsByTeam.Keys.ToList().Shuffle();
			foreach (MatchTeam team in shuffledTeams)
			{
				// Counts never reset, so an observation stays eligible once reached and is held
				// back only by its cooldown.
				List<Observation> possible = observationsByTeam[team].Where(o => o.IsAmountReached && !cooldowns.IsOnCooldown(o)).ToList();
				if (possible.Count > 0)
				{
					summaries[team] = possible;
				}
			}

			return summaries;
		}

		public override bool CanSummarise()
		{
			return GetPossibleSummaries().Count > 0;
		}
	}
}
