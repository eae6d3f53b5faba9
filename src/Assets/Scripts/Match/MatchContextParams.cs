/*
 * Describes one match's setup: the two teams, referee, location, type, length, coin reward and the
 * observers attached to it. The constructor installs six default observers and the standard match
 * reward. GetDefaultMatch fills the remaining fields. CreateRandom generates two teams, runs a
 * balanced formation suggestion for each, and returns a friendly built through GetDefaultMatch.
 */
using UnityEngine;
using System;
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Models;
using System.Collections.Generic;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Suggesters;
using Assets.Scripts.Models.Match.Observers;
using Assets.Scripts.Helpers;

namespace Assets.Scripts.Config
{
	public class MatchConfig
	{
		/// <summary>
		/// Ref, Location, Type and Length keep their defaults (null or 0) unless GetDefaultMatch's
		/// object initializer sets them, since their setters are private.
		/// </summary>
		public MatchConfig(MatchTeam home, MatchTeam away)
		{
			Observers = new List<MatchObserver>();
			AddDefaultObservers();
			HomeTeam = home;
			AwayTeam = away;
			CoinReward = GameConstants.MATCH_REWARD;
		}

		public string Ref{ get; private set; }

		public string Location{ get; private set; }

		public MatchTeam HomeTeam{ get; private set; }

		public MatchTeam AwayTeam{ get; private set; }

		public MatchType Type{ get; private set; }

		public int Length{ get; private set; }

		public List<MatchObserver> Observers { get; private set; }

		public int CoinReward { get; set; }

		public static MatchConfig GetDefaultMatch(MatchTeam home, MatchTeam away, MatchType type)
		{
			return new MatchConfig(home, away)
			{
				Ref = "Gregg Longshorts",
				Location = "Ball Town, Pitch 3",
				Type = type,
				CoinReward = GameConstants.MATCH_REWARD,
				Length = GameConstants.SECONDS_PER_MATCH
			};
		}

		public void AddDefaultObservers()
		{
			Observers.Add(new MatchTimeObserver());
			Observers.Add(new MatchStatsObserver());
			Observers.Add(new RefObserver());
			Observers.Add(new InjuryObserver());
			Observers.Add(new PlayerPerformanceObserver());
			Observers.Add(new TraitsObserver());
		}


		/// <summary>
		/// Creates a randomized match
		/// </summary>
		/// <param name="teamQualityA">Team quality a.</param>
		/// <param name="teamQualityB">Team quality b.</param>
		public static MatchConfig CreateRandom(int? teamQualityA = null, int? teamQualityB = null)
		{
			TeamGenerator.Init();

			// Without a given quality, Random.Range(5, 95) picks 5 to 94, because the integer
			// maximum is exclusive.
			Team teamA = TeamGenerator.Generate(teamQualityA != null ? (int)teamQualityA : UnityEngine.Random.Range(5, 95), true);
			Team teamB = TeamGenerator.Generate(teamQualityB != null ? (int)teamQualityB : UnityEngine.Random.Range(5, 95), true);

			// Each team's whole player list becomes its match squad.
			var teamA_Managed = new MatchTeam(teamA, teamA.Players);
			var teamB_Managed = new MatchTeam(teamB, teamB.Players);

			new FormationSuggestion(teamA_Managed, FormationStyle.Balanced);
			new FormationSuggestion(teamB_Managed, FormationStyle.Balanced);

			return MatchConfig.GetDefaultMatch(teamA_Managed, teamB_Managed, MatchType.Friendly);
		}
	}
}
