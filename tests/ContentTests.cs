/*
 * Runs the game's content, team, match and observer code inside the test process rather than
 * through the player. Each test gets a fresh temporary data folder as Host.DataPath, with the
 * shared ContentGenerator opened on it and TeamGenerator initialised. The tests then check
 * generated players and teams, a whole match run tick by tick, and the observations fed from that
 * match's events. Teams enter a match only through Field, which wraps a generated team and gives
 * it a balanced formation.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Config;
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Observers;
using Assets.Scripts.Models.Suggesters;
using Assets.Scripts.ViewComponents.MatchComponents.Summarisers;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// SaveGameTests is in the same collection, so xUnit never runs the two classes at once. Both
	/// set the static Host.DataPath and reopen the ContentGenerator singleton, so parallel runs
	/// would swap these under each other.
	/// </summary>
	[Collection("in-process")]
	public class ContentTests
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so this setup runs before each one. The data
		/// path is set first because Open works on that folder; the test below shows Open copying
		/// the database there.
		/// </summary>
		public ContentTests()
		{
			Host.DataPath = Game.NewDataDir();
			ContentGenerator.Instance.Open();
			TeamGenerator.Init();
		}

		[Fact]
		public void OpeningOnAFreshFolderCopiesTheDatabaseThereAndReadsIt()
		{
			// A second fresh folder and a separate ContentGenerator keep this test's copy apart
			// from the shared instance that the constructor opened.
			Host.DataPath = Game.NewDataDir();
			var content = new ContentGenerator();
			content.Open();
			try
			{
				Assert.True(File.Exists(Path.Combine(Host.DataPath, "TestContent.db")));
				Assert.Contains(content.GetGameText(), t => t.Type == "welcome_message" && !string.IsNullOrEmpty(t.Body));
			}
			finally
			{
				// Closing in finally releases the database even when an assertion throws.
				content.Close();
			}
		}

		[Fact]
		public void ARandomPlayerHasNamesOccupationNicknameAndMinorTraits()
		{
			var player = GenericSingleton<PlayerCreator>.Instance.CreateRandomPlayer(PlayerTemplateCreator.CreateTemplate(30, PlayerTemplateType.Normal));

			Assert.False(string.IsNullOrEmpty(player.FirstName));
			Assert.False(string.IsNullOrEmpty(player.LastName));
			Assert.False(string.IsNullOrEmpty(player.Occupation));
			Assert.False(string.IsNullOrEmpty(player.Nickname));
			// The minor trait count must fall between 3 and 7 inclusive.
			Assert.InRange(player.MinorTraits.Count, 3, 7);
			// The count equals the number of distinct trait texts, so no trait text appears twice.
			Assert.Equal(player.MinorTraits.Count, player.MinorTraits.Select(t => t.Text).Distinct().Count());
		}

		[Fact]
		public void AGeneratedTeamHasANameAndTwelvePlayers()
		{
			var team = TeamGenerator.Generate(30, false);

			Assert.False(string.IsNullOrEmpty(team.Name));
			Assert.Equal(12, team.Players.Count);
		}

		[Fact]
		public void AMatchBetweenGeneratedTeamsEndsWithAScoreAndCommentary()
		{
			// The match text session starts before any match text is requested from
			// MatchTextProvider.
			GenericSingleton<ContentGenerator>.Instance.StartMatchTextSession();
			var home = Field(TeamGenerator.Generate(30, false));
			var away = Field(TeamGenerator.Generate(30, false));
			var match = new MatchModel(MatchConfig.GetDefaultMatch(home, away, Assets.Scripts.Config.MatchType.Friendly));

			var texts = new List<string>();
			var goals = 0;
			// The handler counts goal events. For events with a primary player, it finds that
			// player's side through PrimaryPlayer.Team and takes the other side as the opponent.
			match.OnMatchEventOccurred += evt =>
			{
				if (evt.EventType == "goal") goals++;
				if (evt.PrimaryPlayer == null) return;
				var own = evt.PrimaryPlayer.Team;
				var other = own == match.HomeTeam ? match.AwayTeam : match.HomeTeam;
				var name = evt.PrimaryPlayer.Player.FirstName;
				// Any opponent's name will do, so the first player on the field for the other side
				// is used.
				var opponent = other.PlayersOnField.First().Player.FirstName;
				if (evt.EventType == "pass")
				{
					// The team-mate is the first player on the same side who is not the primary
					// player, so this needs at least two players on the field.
					var mate = own.PlayersOnField.First(p => p != evt.PrimaryPlayer).Player.FirstName;
					var text = MatchTextProvider.Instance.GetText("match_event_pass", name, mate);
					Assert.Contains(name, text);
					Assert.Contains(mate, text);
					texts.Add(text);
				}
				else if (new[] { "shoot", "save", "tackle", "interception", "dribble" }.Contains(evt.EventType))
				{
					// A shot asks for both the on-target and the off-target text, so both
					// templates are exercised. Other events map to one key each, e.g. "tackle"
					// becomes "match_event_tackle".
					var keys = evt.EventType == "shoot"
						? new[] { "match_event_shot_on_target", "match_event_shot_off_target" }
						: new[] { "match_event_" + evt.EventType };
					foreach (var key in keys)
					{
						var text = MatchTextProvider.Instance.GetText(key, name, opponent, own.Team.Name, other.Team.Name);
						Assert.Contains(name, text);
						texts.Add(text);
					}
				}
			};
			while (!match.HasMatchEnded) match.Tick();

			// Goal events counted as they happen must equal the final home and away scores added
			// together.
			Assert.Equal(goals, match.Score[home] + match.Score[away]);
			Assert.NotEmpty(texts);

			// The configured traits must be exactly the major traits in the content. Both sides
			// are sorted by name, so order does not matter.
			TraitConfiguration.Instance.Init();
			Assert.Equal(ContentGenerator.Instance.GetMajorTraits().Select(t => t.Name).OrderBy(n => n),
				TraitConfiguration.Instance.Traits.Keys.OrderBy(n => n));
		}

		[Fact]
		public void TheRefereeRunsOnceAndObservationsCountTheirOutcomeOnly()
		{
			var home = Field(TeamGenerator.Generate(30, false));
			var away = Field(TeamGenerator.Generate(30, false));
			var config = MatchConfig.GetDefaultMatch(home, away, Assets.Scripts.Config.MatchType.Friendly);
			Assert.Single(config.Observers.OfType<RefObserver>());   // with two, each foul tackle would be judged twice

			var match = new MatchModel(config);
			var players = home.AllPlayers.Values.Concat(away.AllPlayers.Values).ToList();
			// Each player gets two counters over "shoot" events with a target of 1. One counts
			// successes and the other counts failures, so each is reached after a single matching
			// outcome.
			var onTarget = players.ToDictionary(p => p, p => Observation.Success("shoot", 1, "good_shooting_observation"));
			var offTarget = players.ToDictionary(p => p, p => Observation.Fail("shoot", 1, "poor_shooting_observation"));
			match.OnMatchEventOccurred += evt =>
			{
				if (evt.PrimaryPlayer == null) return;
				// Every event a player is primary in goes to both of that player's counters, and
				// each counter must pick out its own outcome.
				onTarget[evt.PrimaryPlayer].Track(evt);
				offTarget[evt.PrimaryPlayer].Track(evt);
			};
			while (!match.HasMatchEnded) match.Tick();

			foreach (var player in players)
			{
				int shots, on;
				// TryGetValue leaves 0 when the key is absent. A player who never shot therefore
				// has shots = 0 and on = 0, and neither counter may be reached.
				player.MatchRecord.TryGetValue("shoot", out shots);
				player.MatchRecord.TryGetValue("shots-on-target", out on);
				// Worked example: 3 shots with 1 on target gives on > 0 and shots > on, so both
				// counters are reached. 2 shots with both on target reaches only the success
				// counter.
				Assert.Equal(on > 0, onTarget[player].IsAmountReached);
				Assert.Equal(shots > on, offTarget[player].IsAmountReached);
			}
		}

		/// <summary>
		/// Puts every player of the team into a MatchTeam. The FormationSuggestion is not kept;
		/// only what its constructor does to matchTeam is used.
		/// </summary>
		private static MatchTeam Field(Team team)
		{
			var matchTeam = new MatchTeam(team, team.Players);
			new FormationSuggestion(matchTeam, FormationStyle.Balanced);
			return matchTeam;
		}
	}
}
