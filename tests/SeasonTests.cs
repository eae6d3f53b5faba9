/*
 * Plays through the season from the calendar hub using the player process. Careers are made,
 * changed by SQL through Game.Edit, and restarted on the same folder. The tests then check the
 * printed screen and the save, which Scalar reads without the game running. BeforeTheLastMatchDay
 * writes results for almost a whole season, so the season's end can be reached in one match day.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SQLite;
using Xunit;

namespace Tests
{
	/// <summary>The season from the calendar hub, as a person plays it through the player.</summary>
	public class SeasonTests
	{
		/// <summary>
		/// A FROM clause for the user's players, appended after a select list.
		/// </summary>
		private const string UserPlayers = "from PlayerDatabaseEntity where TeamID = (select TeamID from UserDatabaseEntity)";

		/// <summary>
		/// Returns the rest of the line after the name, an optional colon and a space, e.g.
		/// "[coinButton] 60" gives "60".
		/// </summary>
		private static string Value(Game game, string name) { return Regex.Match(game.Screen, Regex.Escape(name) + ":? (.*)").Groups[1].Value; }

		private static T Scalar<T>(string dir, string sql)
		{
			using (var db = new SQLiteConnection(Path.Combine(dir, "SaveGame.db"), SQLiteOpenFlags.ReadOnly)) return db.ExecuteScalar<T>(sql);
		}

		/// <summary>
		/// Makes a career, runs the given commands in a new game, and returns the folder once that
		/// game has quit.
		/// </summary>
		private static string NewCareer(params string[] then)
		{
			var dir = Game.Career();
			using (var game = new Game(dir)) game.Do(then);
			return dir;
		}

		[Fact]
		public void NextRunsTheDaysUntilTheSquadIsPickedRestoringEnergyTrainingAndSavingEachDay()
		{
			var dir = NewCareer();
			// Sets the user's players to 10 energy, sets the attacking coach to level 1, and puts
			// the user's own player in the first Shooting slot.
			Game.Edit(dir, "update PlayerDatabaseEntity set Energy = 10 where TeamID = (select TeamID from UserDatabaseEntity)",
				"update UpgradeDatabaseEntity set Level = 1 where UpgradeID = 'attack-coach'",
				"update TrainingSlotDatabaseEntity set PlayerID = (select PlayerID from UserDatabaseEntity) where ID = (select min(ID) from TrainingSlotDatabaseEntity where Stat = 'Shooting')");
			// Stat and XP are combined into one number so that a rise in either makes it larger
			// while XP stays below 1000. For example, 40 with 900 XP is 40900, and 41 with 0 XP is
			// 41000.
			const string trained = "select Shooting * 1000 + ShootingXP from PlayerDatabaseEntity where ID = (select PlayerID from UserDatabaseEntity)";
			var xp = Scalar<long>(dir, trained);
			string today;
			using (var game = new Game(dir))
			{
				var first = Value(game, "calendarDayPrefab(Clone)");
				// Next runs days until the squad pick, so the pool view is on top and the button
				// reads Stop.
				game.Do("click nextDayButton");
				Assert.Equal("PlayerPoolView", game.Top);
				Assert.Contains("[nextDayButton] Stop", game.Screen);
				today = Value(game, "calendarDayPrefab(Clone)");
				Assert.NotEqual(first, today);
			}
			// A new start shows the same day, so each day run was saved.
			using (var game = new Game(dir)) Assert.Equal(today, Value(game, "calendarDayPrefab(Clone)"));
			// No user player is left at 10 energy or below.
			Assert.Equal(0, Scalar<int>(dir, "select count(*) " + UserPlayers + " and Energy <= 10"));
			Assert.True(Scalar<long>(dir, trained) > xp);
		}

		[Fact]
		public void TheDayBeforeAMatchFiveOrMorePickedPlayersAreTextedTheTeam()
		{
			using (var game = new Game())
			{
				game.Do("click skipOnboarding", "click confirm", "click nextDayButton");
				// Collects "First Last" for each pool element in screen order, skipping the quoted
				// nickname between the two names.
				var names = Regex.Matches(game.Screen, @"\[elementPrefab\(Clone\)\] (\S+) '.*' (.+)").Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).ToArray();
				game.Do("click elementPrefab(Clone) 1", "click elementPrefab(Clone) 2", "click elementPrefab(Clone) 3", "click elementPrefab(Clone) 4", "click confirm");
				Assert.Equal("PlayerPoolView", game.Top);
				// Four picks are not enough: the pool stays open, showing 4 of 8.
				Assert.Contains("playerCount: 4/8", game.Screen);
				game.Do("click elementPrefab(Clone) 5", "click confirm");
				// A fifth pick sends the team text, which lists each of the first five names as "-
				// name".
				Assert.Equal("MobileView", game.Top);
				foreach (var name in names.Take(5)) Assert.Contains("- " + name + "\n", game.Screen);
				// The first later name that is not one of the five must not be listed.
				Assert.DoesNotContain("- " + names.Skip(5).First(n => !names.Take(5).Contains(n)) + "\n", game.Screen);
				game.Do("click confirm");
				while (game.Top == "MobileView") game.Do("click confirm"); // a daily injury may be texted on the way
				Assert.Equal("CalendarView", game.Top);
				Assert.Contains("[nextDayButton] Play Match", game.Screen);
				// Five ids are saved as the selected team.
				using (var save = game.Save()) Assert.Equal(5, save.ExecuteScalar<string>("select LastSelectedTeam from UserDatabaseEntity").Split(',').Length);
			}
		}

		[Fact]
		public void OnMatchDayTheTeamIsManagedTheMatchPlayedAndTheDayCounted()
		{
			var dir = NewCareer("click nextDayButton");
			// Drains the energy of the user's players and suspends the highest-id user player for
			// two days.
			Game.Edit(dir, "update PlayerDatabaseEntity set Energy = 10 where TeamID = (select TeamID from UserDatabaseEntity)",
				"update PlayerDatabaseEntity set SuspensionDaysLeft = 2 where ID = (select max(ID) " + UserPlayers + ")");
			using (var game = new Game(dir))
			{
				var suspended = Scalar<int>(dir, "select ID from PlayerDatabaseEntity where SuspensionDaysLeft = 2");
				// Builds a pattern "First .*Last" so the card line matches with the nickname
				// between the names.
				var name = Scalar<string>(dir, "select FirstName || ' .*' || LastName from PlayerDatabaseEntity where ID = " + suspended);
				game.Do("click nextDayButton");
				// The suspended player is not offered in the pool.
				Assert.DoesNotMatch(@"\] " + name + "\n", game.Screen);
				game.Do("click extraButton", "click confirm", "click confirm", "click nextDayButton");
				if (game.Top == "MobileView") game.Do("click confirm");
				game.Do("click autoButton");
				// Moving the first player onto an empty bench slot leaves no goalkeeper, so
				// confirm is disabled.
				game.Do("drag player 1 TO playerSlotPrefab(Clone) " + EmptyBenchSlot(game));
				Assert.Contains("label: Goalkeeper\n    Defence", game.Screen);
				Assert.Contains("[confirmButton] (disabled)", game.Screen);
				// Auto picks a valid formation again before the instruction is set on player 2.
				game.Do("click autoButton", "click player 2", "click shoot-on-sight");
				Assert.Contains("shoot-on-sight: (x)", game.Screen);
				game.Do("click energyDrinkButton", "click player 2");
				// After the energy drink button, clicking player 2 leaves viewPlayer disabled;
				// another click on player 2 opens the card.
				Assert.Contains("[viewPlayer] (disabled)", game.Screen);
				game.Do("click player 2", "click viewPlayer");
				Assert.Equal("PlayerCardView", game.Top);
				game.Do("click close", "click confirmButton", "click nextButton", "click speed");
				Assert.Matches(@"possessionStatView: \d+% \| \d+%", game.Screen);
				// Five score rows of the form "a v b" are shown.
				Assert.Equal(5, Regex.Matches(game.Screen, @"rowPrefab\(Clone\): .* \d+ v \d+").Count);
				// The manage-team button is only sometimes on screen, so cancelling it is checked
				// only when present.
				if (game.Top == "MatchController" && game.Screen.Contains("[manageTeam]\n"))
				{
					game.Do("click manageTeam", "click cancel");
					Assert.Equal("MatchController", game.Top);
				}
				game.PlayUntil("EndOfMatchView");
				Assert.Contains("coinReward: +10", game.Screen);
				game.Do("click continueBtn");
				Assert.Contains("[coinButton] 60\n", game.Screen);
				using (var save = game.Save())
				{
					// Twenty fixtures played make 40 team stats rows, one each for home and away.
					Assert.Equal(20, save.ExecuteScalar<int>("select count(*) from FixtureDatabaseEntity where HasBeenPlayed = 1"));
					Assert.Equal(40, save.ExecuteScalar<int>("select count(*) from TeamStatsDatabaseEntity where Played = 1"));
					Assert.Equal(1, save.ExecuteScalar<int>("select count(*) from NotificationDatabaseEntity where Type = 4"));
					// The suspension falls from 2 to 1 over the match day.
					Assert.Equal(1, save.ExecuteScalar<int>("select SuspensionDaysLeft from PlayerDatabaseEntity where ID = " + suspended));
					Assert.True(save.ExecuteScalar<int>("select sum(ShootingXP + PassingXP + TacklingXP + DribblingXP + GoalkeepingXP + StaminaXP) " + UserPlayers) > 0);
				}
			}
		}

		[Fact]
		public void ACupFixtureIsPlayedAsACupMatch()
		{
			// The user's earliest fixture, ordered by its calendar time, is turned into a cup
			// fixture.
			var dir = Game.Career("update FixtureDatabaseEntity set CompetitionType = 1 where ID = (select x.ID from FixtureDatabaseEntity x"
				+ " join CalendarEventDatabaseEntity e on e.ID = x.CalendarEventID where (select TeamID from UserDatabaseEntity) in (HomeTeamID, AwayTeamID) order by e.[When] limit 1)");
			using (var game = new Game(dir))
			{
				game.PlayUntil("MatchController");
				// Takes the text before the next "\n== " header, which is the top view's part of
				// the screen.
				var match = game.Screen.Split("\n== ")[0];
				Assert.Single(Regex.Matches(match, @"rowPrefab\(Clone\): "));   // no other league scores
				Assert.DoesNotContain("headerRow(Clone)", match);                // no live league table
			}
		}

		/// <summary>
		/// Numbers every playerSlotPrefab line from 1. The ++n &gt; 0 term is always true and only
		/// advances n. It returns the first slot whose next line has no "[player]" button, i.e. an
		/// empty slot.
		/// </summary>
		private static int EmptyBenchSlot(Game game)
		{
			var lines = game.Screen.Split('\n');
			for (int i = 0, n = 0; i < lines.Length - 1; i++)
				if (lines[i].Trim() == "playerSlotPrefab(Clone)" && ++n > 0 && !lines[i + 1].Contains("[player]")) return n;
			throw new Exception("No empty bench slot:\n" + game.Screen);
		}

		[Fact]
		public void AFullSeasonEndsWithTheSummaryRewardAndANewSeason()
		{
			using (var game = new Game())
			{
				game.Do("click skipOnboarding", "click confirm");
				game.PlayUntil("SeasonSummaryView");
				var position = Value(game, "leaguePositionText");
				// The coins expected after the season are those shown plus the season reward.
				var coins = int.Parse(Value(game, "[coinButton]")) + int.Parse(Value(game, "rewardsAmount"));
				game.Do("click nextSeasonButton");
				// Tenth is last in the lowest division, which ends the career.
				if (position == "10th")
				{
					Assert.Contains("title: Game Over", game.Screen);
					return;
				}
				Assert.Equal("CalendarView", game.Top);
				Assert.Contains("[coinButton] " + coins + "\n", game.Screen);
				// The new season's table has ten rows with zeros for the games played and results.
				Assert.Equal(10, Regex.Matches(game.Screen, @"headerRow\(Clone\): [^|]+ \| 0 \| 0 \| 0 \| 0 \|").Count);
				using (var save = game.Save())
				{
					Assert.Equal(9, save.ExecuteScalar<int>("select count(*) from NotificationDatabaseEntity where Type = 4"));
					Assert.Equal(4, save.ExecuteScalar<int>("select count(*) from TrophyDatabaseEntity"));
					// First place moves the team from tier 4 up to tier 3; any other place stays
					// at 4.
					Assert.Equal(position == "1st" ? 3 : 4, save.ExecuteScalar<int>("select Tier from DivisionDatabaseEntity where ID = (select DivisionID from TeamDatabaseEntity where ID = (select TeamID from UserDatabaseEntity))"));
					// The new season has 180 unplayed fixtures.
					Assert.Equal(180, save.ExecuteScalar<int>("select count(*) from FixtureDatabaseEntity where HasBeenPlayed = 0"));
					Assert.Equal(1, save.ExecuteScalar<int>("select count(*) from CalendarEventDatabaseEntity where EventType = 'end-season'"));
				}
			}
		}

		/// <summary>A new career where every fixture of the user's division before its last match day is played, the user's
		/// ending with the goals given and every other 1-1; the calendar is two days before that last match day.</summary>
		private static string BeforeTheLastMatchDay(int userGoals, int againstGoals, params string[] then)
		{
			// The temp table lives on one connection, and Edit runs all three statements on the
			// same connection, so each later statement can read it.
			var dir = NewCareer();
			// f holds the id and time of each fixture in the user's division.
			Game.Edit(dir, "create temp table f as select x.ID, e.[When] w from FixtureDatabaseEntity x join CalendarEventDatabaseEntity e on e.ID = x.CalendarEventID"
					+ " where x.CompetitionID = (select DivisionID from TeamDatabaseEntity where ID = (select TeamID from UserDatabaseEntity))",
				"update FixtureDatabaseEntity set HasBeenPlayed = 1,"
					+ " HomeGoals = case when HomeTeamID = (select TeamID from UserDatabaseEntity) then " + userGoals + " when AwayTeamID = (select TeamID from UserDatabaseEntity) then " + againstGoals + " else 1 end,"
					+ " AwayGoals = case when AwayTeamID = (select TeamID from UserDatabaseEntity) then " + userGoals + " when HomeTeamID = (select TeamID from UserDatabaseEntity) then " + againstGoals + " else 1 end"
					+ " where ID in (select ID from f where w < (select max(w) from f))",
				"update CalendarDatabaseEntity set CurrentDay = (select max(w) from f) - 2 * " + TimeSpan.TicksPerDay);
			Game.Edit(dir, then);
			return dir;
		}

		[Fact]
		public void LastInTheLowestDivisionIsGameOverAndANewCareer()
		{
			// Losing every game 0-9 puts the user last.
			var dir = BeforeTheLastMatchDay(0, 9);
			using (var game = new Game(dir))
			{
				game.PlayUntil("SeasonSummaryView");
				Assert.Contains("leaguePositionText: 10th", game.Screen);
				Assert.Contains("We have gone down a division", game.Screen);
				game.Do("click nextSeasonButton");
				Assert.Contains("title: Game Over", game.Screen);
				game.Do("click confirm");
				Assert.Equal("AvatarDesigner", game.Top);
				Assert.False(File.Exists(Path.Combine(dir, "SaveGame.db")));
				game.Do("click skipOnboarding", "click confirm");
				Assert.Contains("[coinButton] 100\n", game.Screen);
				using (var save = game.Save()) Assert.Equal(0, save.ExecuteScalar<int>("select count(*) from FixtureDatabaseEntity where HasBeenPlayed = 1"));
			}
		}

		[Fact]
		public void WinningTheTopDivisionIsTheChampionsMessageNotPromotion()
		{
			// Tier becomes 5 minus tier, so tiers 1 to 4 become 4 to 1.
			var dir = BeforeTheLastMatchDay(9, 0, "update DivisionDatabaseEntity set Tier = 5 - Tier");   // the user's division is the top one
			using (var game = new Game(dir))
			{
				game.PlayUntil("SeasonSummaryView");
				Assert.Contains("leaguePositionText: 1st", game.Screen);
				Assert.Contains("We have won the top league!", game.Screen);
			}
		}

		[Fact]
		public void RestartInSettingsClearsTheCareerForANewOne()
		{
			// The career has a squad picked before the restart.
			var dir = NewCareer("click nextDayButton", "click extraButton", "click confirm", "click confirm");
			using (var game = new Game(dir))
			{
				game.Do("click settingsButton", "click restart");
				Assert.Contains("title: Delete Save", game.Screen);
				game.Do("click confirm");
				Assert.Equal("AvatarDesigner", game.Top);
				Assert.False(File.Exists(Path.Combine(dir, "SaveGame.db")));
				game.Do("click skipOnboarding", "click confirm");
				Assert.Equal("CalendarView", game.Top);
				// The new career has no selected team; a null is treated as empty.
				using (var save = game.Save()) Assert.Equal("", save.ExecuteScalar<string>("select LastSelectedTeam from UserDatabaseEntity") ?? "");
			}
		}
	}
}
