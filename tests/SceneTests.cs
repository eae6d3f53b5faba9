/*
 * Opens the developer scenes with --scene through the player. It types values and clicks buttons,
 * then reads numbers from the printed screen and results from the log on stderr. That log is read
 * by a background task, so log checks poll before asserting.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests
{
	/// <summary>The developer scenes, opened with --scene and used through the player.</summary>
	public class SceneTests
	{
		/// <summary>The log (stderr) once it holds the text; it is read alongside the screen, so it may lag a moment.</summary>
		private static string LogWith(Game game, string text)
		{
			// Polls up to 100 times at 100 ms, about ten seconds, for the text to reach the log.
			for (var i = 0; i < 100 && !game.Errors.Contains(text); i++) Thread.Sleep(100);
			Assert.Contains(text, game.Errors);
			return game.Errors;
		}

		/// <summary>
		/// Reads the first integer after "name: ", allowing an opening bracket before it, e.g.
		/// "difficulty: 40" gives 40.
		/// </summary>
		private static int Shown(Game game, string name) { return int.Parse(Regex.Match(game.Screen, name + @": \[?(\d+)").Groups[1].Value); }

		[Fact]
		public void EventTesterWorksOutRangesEventsAndMatches()
		{
			using (var game = new Game(scene: "NewEventTester"))
			{
				game.Do("type teamQualityInput 40", "type oppositionTeamQualityInput 60", "type playerStatValueInput 150");
				Assert.Equal(23, Shown(game, "minDifficulty"));
				Assert.Equal(65, Shown(game, "maxDifficulty"));
				Assert.Equal(99, Shown(game, "playerStatValueInput"));   // the slider holds 1..99
				Assert.Equal(59, Shown(game, "minQuality"));
				game.Do("click randomizeDifficulty", "click processEvent");
				// The randomized difficulty stays within the 23 to 65 range shown above.
				Assert.InRange(Shown(game, "difficulty"), 23, 65);
				Assert.InRange(Shown(game, "qualityProduced"), 64, 134);
				game.Do("click simMachButton");
				LogWith(game, "Score: ");
				game.Do("click manyMatchesButton");
				var log = LogWith(game, "Draws: ");
				// Home wins, away wins and draws add up to the 100 matches played.
				Assert.Equal(100, new[] { "Home wins", "Away wins", "Draws" }.Sum(s => int.Parse(Regex.Match(log, s + @":\s+(\d+)").Groups[1].Value)));
			}
		}

		[Fact]
		public void MathTesterLogsTheBellCurveDistribution()
		{
			using (var game = new Game(scene: "MathTester"))
			{
				game.Do("click bellCurveRandomButton");
				// "39: " is the last bucket line, so waiting for it waits for the whole table.
				var log = LogWith(game, "39: ");
				// Only lines after the table's heading count. Multiline anchors read one bucket
				// per line, and the optional \r allows Windows line endings.
				var counts = Regex.Matches(log.Substring(log.IndexOf("Distribution is as follows")), @"^(\d+): (\d+)\r?$", RegexOptions.Multiline);
				// Range(18, 22) is 18 to 39, one line per value in order. The counts add up to 500
				// draws.
				Assert.Equal(Enumerable.Range(18, 22), counts.Select(m => int.Parse(m.Groups[1].Value)));
				Assert.Equal(500, counts.Sum(m => int.Parse(m.Groups[2].Value)));
			}
		}

		[Fact]
		public void FaceRandomizerSetsARandomFaceIntoThePortrait()
		{
			// Nothing is drawn here: the portrait's sprites cannot be seen, only that making and setting the face runs.
			using (var game = new Game(scene: "FaceRandomizer"))
			{
				game.Do("click button", "click button");
				Assert.Contains("== FaceRandomizer(Clone)", game.Screen);
			}
		}

		[Fact]
		public void PlayerDatabaseNavigatorBrowsesGeneratedPlayers()
		{
			using (var game = new Game(scene: "PlayerDatabaseNavigator"))
			{
				// The navigator starts on the first of 100 players.
				Assert.Contains("statusLabel: 1 of 100", game.Screen);
				Assert.Contains("nameText: ", game.Screen);
				game.Do("click rightButton");
				Assert.Contains("statusLabel: 2 of 100", game.Screen);
				Assert.Equal(2, Regex.Matches(game.Screen, "== PlayerCardView").Count);
				// Two steps left from player 2 end on 1, so moving left stops at the first player.
				game.Do("click leftButton", "click leftButton");
				Assert.Contains("statusLabel: 1 of 100", game.Screen);
			}
		}
	}
}
