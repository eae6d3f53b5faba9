/*
 * Reports players on the field whose form falls in an extreme band, starting once 600 match
 * seconds have passed. Each player's form level is mapped to a label through performanceValues,
 * and players labelled n/a are ignored. A player is also left out while on cooldown or when their
 * label matches the last one reported for them, so a player is only repeated after their band
 * changes. RequestSummary picks one eligible player at random, records their label and builds the
 * text key from it.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.ViewComponents.MatchComponents.Summarisers
{
	class PlayerPerformanceSummariser : AbstractSummariser
	{
		private const int MIN_SECONDS_BEFORE_CAN_SUMMARISE = 600;
		private const int COOLDOWN = 600;

		private const string GOOD = "good";
		private const string AMAZING = "amazing";
		private const string POOR = "poor";
		private const string TERRIBLE = "terrible";
		private const string NOT_APPLICABLE = "n/a";

		private CooldownTracker cooldowns;
		private Dictionary<MatchPlayer, string> lastSummary;

		/// <summary>
		/// The chosen label becomes the suffix of the text key, for example
		/// "player_performance_poor"; players labelled n/a are never summarised.
		/// </summary>
		private readonly RangedValueSelector<string> performanceValues = new RangedValueSelector<string>()
			.AddValue(15, TERRIBLE)
			.AddValue(30, POOR)
			.AddValue(70, NOT_APPLICABLE)
			.AddValue(85, GOOD)
			.AddValue(100, AMAZING);

		public override void Init(MatchModel match)
		{
			base.Init(match);
			cooldowns = new CooldownTracker();
			lastSummary = new Dictionary<MatchPlayer, string>();
		}

		public override void HandleMatchTick()
		{
			cooldowns.DecreaseCooldowns(1);
		}

		public override Summary RequestSummary()
		{
			Dictionary<MatchPlayer, string> summaries = GetSummarisablePlayers();
			// Random is called on whatever GetSummarisablePlayers returns, so callers check
			// CanSummarise first to make sure the dictionary is not empty.
			KeyValuePair<MatchPlayer, string> choice = summaries.Random();
			cooldowns.Use(choice.Key, COOLDOWN);
			// Remembered so that GetSummarisablePlayers skips this player until their label
			// changes.
			lastSummary[choice.Key] = choice.Value;

			string textEvent = "player_performance_" + choice.Value;
			string text = GenericSingleton<MatchTextProvider>.Instance.GetText(textEvent, choice.Key.Player.FirstName);
			return new Summary() { Text = text, Color = choice.Key.Team.TeamColor, Type = SummaryType.PlayerPerformanceSummary};
		}

		public override bool CanSummarise()
		{
			// Before 600 match seconds nothing is summarised, whatever the form levels are.
			if (match.MatchSecondsPassed >= MIN_SECONDS_BEFORE_CAN_SUMMARISE)
			{
				return GetSummarisablePlayers().Count > 0;
			}
			return false;
		}

		private Dictionary<MatchPlayer, string> GetSummarisablePlayers()
		{
			List<MatchPlayer> allPlayers = new List<MatchPlayer>();
			allPlayers.AddRange(match.AwayTeam.PlayersOnField);
			allPlayers.AddRange(match.HomeTeam.PlayersOnField);

			Dictionary<MatchPlayer, string> summaries = new Dictionary<MatchPlayer, string>();
			foreach (MatchPlayer player in allPlayers)
			{
				string performance = GetPlayerPerformance(player);
				if (performance != NOT_APPLICABLE)
				{
					if (cooldowns.IsOnCooldown(player))
					{
						continue;
					}

					// A player whose band is unchanged, for example still "poor" after their
					// cooldown ends, is skipped.
					if (lastSummary.ContainsKey(player) && lastSummary[player] == performance)
					{
						continue;
					}

					summaries.Add(player, performance);
				}
			}
			return summaries;
		}

		private string GetPlayerPerformance(MatchPlayer player)
		{
			// Form level is cast to int before the lookup.
			return performanceValues.GetValue((int)player.FormLevel);
		}
	}
}
