/*
 * Counts each player's successful or failed match actions and turns one that has reached its
 * threshold into a coloured text summary. Init gives every player their own set of Observation
 * objects, and HandleMatchEvent passes each event to the primary player's set, where each
 * observation counts events of its types with the expected outcome. HandleMatchTick lowers all
 * cooldowns by one, and GetPossibleSummaries keeps only players and observations that are off
 * cooldown and have reached their count. RequestSummary and CanSummarise share that filter, and
 * RequestSummary puts both the chosen player and the chosen observation on cooldown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Database;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Helpers;

namespace Assets.Scripts.ViewComponents.MatchComponents.Summarisers
{
	public class PlayerObservationSummariser : AbstractSummariser
	{
		/// <summary>
		/// Number of matching events an observation needs before it can be reported.
		/// </summary>
		private const int EVENT_COUNT = 4;
		/// <summary>
		/// Cooldowns drop by one per HandleMatchTick, so these are tick counts: a player is
		/// reported at most once per 300 ticks, and a given observation once per 600.
		/// </summary>
		private const int PLAYER_COOLDOWN = 300;
		private const int OBSERVATION_COOLDOWN = 600;

		CooldownTracker cooldowns;


		/// <summary>
		/// Filled only by Init, which uses Dictionary.Add, so Init must run once per instance or it
		/// throws on a player already present.
		/// </summary>
		Dictionary<MatchPlayer, List<Observation>> observationsByPlayer = new Dictionary<MatchPlayer, List<Observation>>();

		public PlayerObservationSummariser()
		{
		}

		public override void Init(Models.Match.MatchModel match)
		{
			base.Init(match);
			cooldowns = new CooldownTracker();

			foreach (MatchPlayer player in match.GetAllPlayers())
			{
				List<Observation> observations = new List<Observation>();
				// Each player gets new instances, so counts and observation cooldowns are per
				// player: a cooldown on one player's passing observation does not block another
				// player's.
				observations.AddRange(new Observation[]
				{
					Observation.Success("pass", EVENT_COUNT, "good_passing_observation"),
					Observation.Success("dribble", EVENT_COUNT, "good_dribbling_observation"),
					Observation.Fails(new string[] { "pass", "dribble" }, EVENT_COUNT, "giving_ball_away_observation"),
					Observation.Fail("shoot", EVENT_COUNT, "poor_shooting_observation"),
					Observation.Success("shoot", EVENT_COUNT, "good_shooting_observation"),
					Observation.Success("tackle", EVENT_COUNT, "good_tackling_observation"),
					Observation.Fail("tackle", EVENT_COUNT, "poor_tackling_observation"),
				});

				observationsByPlayer.Add(player, observations);
			}
		}

		public override void HandleMatchEvent(MatchEvent evt)
		{
			if (evt.PrimaryPlayer != null)
			{
				// The primary player must be one returned by GetAllPlayers at Init, or the indexer
				// throws KeyNotFoundException; events without a primary player are not counted.
				observationsByPlayer[evt.PrimaryPlayer].ForEach(o => o.Track(evt));
			}
		}

		public override void HandleMatchTick()
		{
			cooldowns.DecreaseCooldowns(1);
		}

		private Dictionary<MatchPlayer, List<Observation>> GetPossibleSummaries()
		{
			Dictionary<MatchPlayer, List<Observation>> summaries = new Dictionary<MatchPlayer, List<Observation>>();

			List<MatchPlayer> shuffledPlayers = observationsByPlayer.Keys.ToList().Shuffle();
			foreach (MatchPlayer player in shuffledPlayers)
			{
				// Players on cooldown are skipped outright, before their observations are checked.
				if (!cooldowns.IsOnCooldown(player))
				{
					// Counts are never reset, so once an observation reaches its amount it stays
					// eligible, and only its cooldown stops it from being reported again.
					List<Observation> possible = observationsByPlayer[player].Where(o => o.IsAmountReached && !cooldowns.IsOnCooldown(o)).ToList();
					if (possible.Count > 0)
					{
						summaries[player] = possible;
					}
				}
			}

			return summaries;
		}

		public override Summary RequestSummary()
		{
			Dictionary<MatchPlayer, List<Observation>> summaries = GetPossibleSummaries();
			MatchPlayer player = summaries.Keys.ToList().Random();

			Observation obs = summaries[player].Random();
			if (obs != null)
			{
				// Both cooldowns start only when a summary is actually produced.
				cooldowns.Use(player, PLAYER_COOLDOWN);
				cooldowns.Use(obs, OBSERVATION_COOLDOWN);

				string text = GenericSingleton<MatchTextProvider>.Instance.GetText(obs.TriggerEvent, player.Player.FirstName);
				return new Summary() { Text = text, Color = player.Team.TeamColor, Type = SummaryType.PlayerObservationSummary };
			}
			return null;
		}

		public override bool CanSummarise()
		{
			return GetPossibleSummaries().Count > 0;
		}
	}

	public class Observation
	{
		public int Amount { get; private set; }
		public string TriggerEvent { get; private set; }
		public Dictionary<string, bool> EventTypes { get; private set; }
		/// <summary>
		/// With the default amount of 0 this is true before any event is tracked.
		/// </summary>
		public bool IsAmountReached { get { return count >= Amount; } }

		/// <summary>
		/// Only ever incremented, by Track.
		/// </summary>
		private int count;

		public Observation(string triggerEvent, int amount = 0)
		{
			TriggerEvent = triggerEvent;
			Amount = amount;

			EventTypes = new Dictionary<string, bool>();
		}

		public void Track(MatchEvent evt)
		{
			bool success;
			var args = evt.Args as ProcessableMatchEventArgs;
			// Events whose Args are not ProcessableMatchEventArgs count as successes. For example,
			// a "shoot" event with Success false counts towards Fail("shoot"), while a "shoot"
			// event with null Args counts only towards Success("shoot").
			if (EventTypes.TryGetValue(evt.EventType, out success) && success == (args == null || args.Success))
			{
				count++;
			}
		}

		public Observation AddEvtType(string evtType, bool success)
		{
			// Dictionary.Add throws if the same event type is added twice to one observation.
			EventTypes.Add(evtType, success);
			return this;
		}

		public static Observation Fail(string evtType, int amount, string triggerEvent)
		{
			return new Observation(triggerEvent, amount).AddEvtType(evtType, false);
		}

		/// <summary>
		/// All listed types share one counter, so two failed passes plus two failed dribbles reach
		/// an amount of 4.
		/// </summary>
		public static Observation Fails(string[] evtTypes, int amount, string triggerEvent)
		{
			Observation observation = new Observation(triggerEvent, amount);
			foreach (string evtType in evtTypes)
			{
				observation.AddEvtType(evtType, false);
			}
			return observation;
		}

		public static Observation Success(string evtType, int amount, string triggerEvent)
		{
			return new Observation(triggerEvent, amount).AddEvtType(evtType, true);
		}

		/// <summary>
		/// Any listed type that succeeds adds to the same counter.
		/// </summary>
		public static Observation Success(string[] evtTypes, int amount, string triggerEvent)
		{
			Observation observation = new Observation(triggerEvent, amount);
			foreach (string evtType in evtTypes)
			{
				observation.AddEvtType(evtType, true);
			}
			return observation;
		}
	}
}
