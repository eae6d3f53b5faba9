/*
 * Drives a Game through text commands such as click, type and drag, then checks its text dump of
 * the current screen and the SQL rows in its save. The private helpers each call the one before
 * and add steps, so each reaches a later onboarding screen: details form, team designer, friendly,
 * pre-match. Each test opens its own Game in a using block so it is disposed. The last test reuses
 * one data directory across three games.
 */
using System.IO;
using Xunit;

namespace Tests
{
	/// <summary>The game starts and a career is made, as a person plays it through the player.</summary>
	public class StartTests
	{
		private static void ToDetails(Game game) { game.Do("click nextButton"); }

		private static void ToTeamDesign(Game game)
		{
			ToDetails(game);
			// All three fields are filled, because the submit button stays disabled while any of
			// them is empty.
			game.Do("type firstNameTextField Sam", "type lastNameTextField Jones", "type ageInputField 30", "click submitButton");
		}

		private static void ToFriendly(Game game)
		{
			ToTeamDesign(game);
			game.Do("type teamInput Test Town FC", "click next", "click confirm");
		}

		private static void ToPreMatch(Game game)
		{
			ToFriendly(game);
			// No player is dragged here, so autoButton alone has to fill the squad, which starts
			// at 0/8.
			game.Do("click extraButton", "click confirm", "click close", "click autoButton", "click confirmButton");
		}

		[Fact]
		public void StartOpensTheAvatarDesigner()
		{
			using (var game = new Game())
			{
				Assert.Contains("== AvatarDesigner(Clone)", game.Screen);
				Assert.Contains("[skipOnboarding]", game.Screen);
			}
		}

		[Fact]
		public void ThePartChosenInTheAvatarDesignerIsTheUserPlayersFace()
		{
			using (var game = new Game())
			{
				game.Do("click random", "click hairButton");
				// Hair offers seven part templates on this screen.
				Assert.Equal(7, Game.Count(game.Screen, "[partTemplateButton(Clone)]"));
				// The button is picked with the argument 4, and the save is expected to hold "3"
				// in the second comma-separated field of FaceData. So the command's index and the
				// stored part index differ by one.
				game.Do("click partTemplateButton(Clone) 4", "click partBackButton", "click skipOnboarding", "click confirm");
				using (var save = game.Save())
				{
					var face = save.ExecuteScalar<string>("select FaceData from PlayerDatabaseEntity where ID = (select PlayerID from UserDatabaseEntity)");
					Assert.Equal("3", face.Split(',')[1]);
				}
			}
		}

		[Fact]
		public void SkippingTheTutorialMakesACareerInBallzone()
		{
			using (var game = new Game())
			{
				game.Do("click skipOnboarding", "click confirm");
				Assert.Contains("== CalendarView(Clone)", game.Screen);
				// The calendar is expected to show ten header rows.
				Assert.Equal(10, Game.Count(game.Screen, "headerRow(Clone):"));
				using (var save = game.Save())
				{
					Assert.Equal("Ballzone", save.ExecuteScalar<string>("select Name from LeagueDatabaseEntity"));
					// Both counts go into one string, so a single assertion checks that there are
					// 40 teams and that none share a name.
					Assert.Equal("40 teams, 40 names", save.ExecuteScalar<string>("select count(*) || ' teams, ' || count(distinct Name) || ' names' from TeamDatabaseEntity"));
				}
			}
		}

		[Fact]
		public void PlayerDetailsCanOnlyBeSubmittedWhenNoneIsEmpty()
		{
			using (var game = new Game())
			{
				ToDetails(game);
				Assert.Contains("[submitButton] (disabled)", game.Screen);
				game.Do("type lastNameTextField Jones", "type ageInputField 30");
				Assert.Contains("[submitButton] (disabled)", game.Screen);
				game.Do("type firstNameTextField Sam");
				// A newline straight after the name means the "(disabled)" suffix is gone.
				Assert.Contains("[submitButton]\n", game.Screen);
				game.Do("click submitButton");
				Assert.Contains("== TeamDesignerView(Clone)", game.Screen);
			}
		}

		[Fact]
		public void TheDesignedTeamPlaysTheFriendly()
		{
			using (var game = new Game())
			{
				ToTeamDesign(game);
				Assert.Contains("[next] (disabled)", game.Screen);
				game.Do("type teamInput Test Town FC", "click next");
				Assert.Contains("title: Friendly", game.Screen);
				game.Do("click confirm");
				Assert.Contains("playerCount: 0/8", game.Screen);
				game.Do("click extraButton", "click confirm", "click close", "drag player 1 TO Goalkeeper");
				// The indentation in the dump shows the dragged player nested inside the
				// Goalkeeper slot.
				Assert.Contains("Goalkeeper\n      label: Goalkeeper\n      [player]", game.Screen);
				game.Do("click autoButton", "click confirmButton");
				Assert.Contains("homeTeamName: Test Town FC", game.Screen);
			}
		}

		[Fact]
		public void TheOnboardingFriendlyEndsOnTheCalendarWithTheWelcomeMessage()
		{
			using (var game = new Game())
			{
				ToPreMatch(game);
				game.Do("click nextButton", "click close");
				// The match runs without input until EndOfMatchView appears.
				game.PlayUntil("EndOfMatchView");
				game.Do("click continueBtn");
				Assert.Contains("== CalendarView(Clone)", game.Screen);
				Assert.Contains("teamName: Test Town FC", game.Screen);
				Assert.Equal(10, Game.Count(game.Screen, "headerRow(Clone):"));
				Assert.Contains("unreadMessagesAmount: 1", game.Screen);
				using (var save = game.Save())
				{
					Assert.Equal("Test Town FC", save.ExecuteScalar<string>("select Name from TeamDatabaseEntity where ID = (select TeamID from UserDatabaseEntity)"));
					// The welcome notification is still unread, which matches the
					// unreadMessagesAmount of 1 on screen.
					Assert.Equal(0, save.ExecuteScalar<int>("select HasBeenRead from NotificationDatabaseEntity"));
					Assert.Equal(1, save.ExecuteScalar<int>("select Played from TeamStatsDatabaseEntity where TeamID = (select TeamID from UserDatabaseEntity)"));
				}
			}
		}

		[Fact]
		public void ASavedCareerContinuesAndABrokenOneStartsAgain()
		{
			string team;
			var dir = Game.NewDataDir();
			using (var game = new Game(dir))
			{
				game.Do("click skipOnboarding", "click confirm");
				// This keeps the whole "teamName: ..." line, up to the newline, so the reloaded
				// screen can be checked for it exactly.
				team = game.Screen.Substring(game.Screen.IndexOf("teamName: ")).Split('\n')[0];
			}
			using (var game = new Game(dir))
			{
				Assert.Contains("== CalendarView(Clone)", game.Screen);
				Assert.Contains(team, game.Screen);
			}
			// An empty SaveGame.db stands for a broken save. The next game shows an error, and
			// confirming it starts over at the avatar designer.
			File.WriteAllBytes(Path.Combine(dir, "SaveGame.db"), new byte[0]);
			using (var game = new Game(dir))
			{
				Assert.Contains("Something went wrong loading previous game", game.Screen);
				game.Do("click confirm");
				Assert.Contains("== AvatarDesigner(Clone)", game.Screen);
			}
		}
	}
}
