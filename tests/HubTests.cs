/*
 * Drives the hub screens through the player process, as a person would. Each test makes a career
 * with Game.Career, optionally seeded by SQL (coins, injuries, notifications, trophies). It starts
 * the game on that folder and clicks buttons by the names printed on screen. Then it checks the
 * printed screen text and, through read-only connections, the save database. The SQL fragments
 * UserTeam and OtherPlayer are spliced into statements as subqueries, so no ids need to be known
 * in advance.
 */
using System;
using System.IO;
using System.Linq;
using SQLite;
using Xunit;

namespace Tests
{
	/// <summary>The hub's screens as a person uses them through the player.</summary>
	public class HubTests
	{
		/// <summary>
		/// A scalar subquery for the user team's id, pasted into SQL text wherever a team id is
		/// needed.
		/// </summary>
		private const string UserTeam = "(select TeamID from UserDatabaseEntity)";
		/// <summary>
		/// The lowest-id player on the user's team who is not the user's own player. Every use
		/// within a test resolves to the same team-mate until that team's lower ids change.
		/// </summary>
		private const string OtherPlayer = "(select min(ID) from PlayerDatabaseEntity where TeamID = " + UserTeam + " and ID != (select PlayerID from UserDatabaseEntity))";

		/// <summary>
		/// Reads one column of one player by id or id subquery. Each call opens a new connection,
		/// so it sees whatever the game has written by then.
		/// </summary>
		private static string Name(Game game, string column, string id)
		{
			using (var save = game.Save()) return save.ExecuteScalar<string>("select " + column + " from PlayerDatabaseEntity where ID = " + id);
		}

		/// <summary>"click cardPrefab(Clone) N" for the squad card of the player named.</summary>
		private static string ClickCard(Game game, string firstName, string lastName)
		{
			// Only squad card lines are kept. Their order matches the numbering used by the click
			// command.
			var cards = game.Screen.Split('\n').Where(l => l.Contains("[cardPrefab(Clone)] ")).ToList();
			// A card matches when the first name is followed by " '", which opens the nickname,
			// and the line ends with the last name. The 0-based index plus one is the click
			// number, e.g. the third card gives "click cardPrefab(Clone) 3". With no match,
			// FindIndex gives -1 and the number is 0.
			return "click cardPrefab(Clone) " + (cards.FindIndex(l => l.Contains(firstName + " '") && l.TrimEnd().EndsWith(lastName)) + 1);
		}

		/// <summary>
		/// Row shape for save queries; the property names match the selected column names.
		/// </summary>
		public class Stat { public int ID { get; set; } public int Shooting { get; set; } public int ShootingXP { get; set; } }

		/// <summary>
		/// Reads the PlayerPrefs.json the game writes into its data folder.
		/// </summary>
		private static string Prefs(Game game) { return File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.json")); }

		[Fact]
		public void LeagueTablesFixturesOfTheChosenDivisionAndTrophies()
		{
			// A 'division_4' trophy is seeded for the user team before the game starts, so the
			// trophies view has something to show.
			using (var game = new Game(Game.Career("insert into TrophyDatabaseEntity (TeamID, Name) values (" + UserTeam + ", 'division_4')")))
			{
				// "screen" prints the current screen again; the team name is the text after
				// "teamName: ".
				var team = game.Do("screen").Split('\n').First(l => l.Contains("teamName: ")).Split(": ")[1].Trim();
				game.Do("click squadButton", "click fixtures");
				var fixtures = game.Screen.Split('\n').Where(l => l.Contains("fixtureElement(Clone): ")).ToList();
				// Nine fixtures are listed, and every one of them names the user's team.
				Assert.Equal(9, fixtures.Count);
				Assert.All(fixtures, f => Assert.Contains(team, f));
				game.Do("click close", "click league");
				// Four league pages are shown, and the first has its previous button disabled.
				Assert.Equal(4, Game.Count(game.Screen, "leaguePrefab(Clone)"));
				Assert.Contains("[prevButton] (disabled)", game.Screen);
				// Three steps forward reach the last page, Division 4, which lists the user's team
				// as a table row starting "| ".
				game.Do("click nextButton", "click nextButton", "click nextButton", "click viewFixtures");
				Assert.Contains("title: Division 4", game.Screen);
				Assert.Contains("| " + team, game.Screen);
				game.Do("click close", "click prevButton", "click viewFixtures");
				Assert.Contains("title: Division 3", game.Screen);
				// "torphies" is the button's name as the game prints it.
				game.Do("click close", "click torphies");
				Assert.Contains("title: " + team, game.Screen);
				Assert.Contains("trophiesText: division_4", game.Screen);
			}
		}

		[Fact]
		public void PlayerCardRedesignMagicSprayInjuryInfoReleaseAndStats()
		{
			// The career starts with 200 coins and a five-day injury on the team-mate.
			var dir = Game.Career("update UserDatabaseEntity set Coins = 200",
				"insert into InjuryDatabaseEntity (PlayerID, DaysLeft, Name) values (" + OtherPlayer + ", 5, 'Twisted Ankle')");
			using (var game = new Game(dir))
			{
				string first = Name(game, "FirstName", OtherPlayer), last = Name(game, "LastName", OtherPlayer);
				game.Do("click squadButton", "click infoButton");
				Assert.Contains("coins: 200", game.Screen);
				game.Do("click close");
				game.Do(ClickCard(game, first, last), "click InjuryButton");
				Assert.Contains("Twisted Ankle", game.Screen);
				Assert.Contains("out for another 5 days", game.Screen);
				// The team-mate's first name is changed to Bobby through the redesign flow.
				game.Do("click confirm", "click redesign", "type firstNameTextField Bobby", "click submitButton", "click nextButton");
				Assert.Contains("nameText: Bobby \"", game.Screen);
				// 200 coins fall to 175 after the redesign.
				Assert.Contains("[coinButton] 175", game.Screen);
				game.Do("click magicSpray");
				Assert.DoesNotContain("[magicSpray]", game.Screen);
				Assert.DoesNotContain("[InjuryButton]", game.Screen);
				// 175 falls to 75 after the spray, a cost of 100. The spray also removes its own
				// button and the injury button.
				Assert.Contains("[coinButton] 75", game.Screen);
				game.Do("click release", "click confirm");
				// Thirteen squad cards minus the released player leaves 12.
				Assert.Equal(12, Game.Count(game.Screen, "[cardPrefab(Clone)]"));
				Assert.DoesNotContain("Bobby '", game.Screen);
				using (var save = game.Save())
				{
					// The player row is gone from the save, and one notification says Bobby has
					// left.
					Assert.Equal(0, save.ExecuteScalar<int>("select count(*) from PlayerDatabaseEntity where FirstName = 'Bobby'"));
					Assert.Equal(1, save.ExecuteScalar<int>("select count(*) from NotificationDatabaseEntity where Body like 'Bobby has left%'"));
				}
			}
		}

		[Fact]
		public void MagicSprayedInjuryIsGoneAfterTheDayIsSaved()
		{
			var dir = Game.Career("insert into InjuryDatabaseEntity (PlayerID, DaysLeft, Name) values (" + OtherPlayer + ", 5, 'Twisted Ankle')");
			using (var game = new Game(dir))
			{
				string first = Name(game, "FirstName", OtherPlayer), last = Name(game, "LastName", OtherPlayer);
				game.Do("click squadButton");
				// The next day after the spray makes the game save. The career starts with 100
				// coins and the spray costs 100, so 0 coins remain.
				game.Do(ClickCard(game, first, last), "click magicSpray", "click close", "click closeButton", "click nextDayButton");
				using (var save = game.Save())
				{
					Assert.Equal(0, save.ExecuteScalar<int>("select count(*) from InjuryDatabaseEntity where Name = 'Twisted Ankle'"));
					Assert.Equal(0, save.ExecuteScalar<int>("select Coins from UserDatabaseEntity"));
				}
			}
			// A second start on the same folder shows the cured injury was saved, not just kept in
			// memory.
			using (var game = new Game(dir))
			{
				string first = Name(game, "FirstName", OtherPlayer), last = Name(game, "LastName", OtherPlayer);
				game.Do("click squadButton");
				game.Do(ClickCard(game, first, last));
				Assert.DoesNotContain("[InjuryButton]", game.Screen);
			}
		}

		[Fact]
		public void ReleaseIsOfferedOnlyForAnotherPlayerOfASquadOfMoreThanFive()
		{
			using (var game = new Game(Game.Career()))
			{
				string first = Name(game, "FirstName", OtherPlayer), last = Name(game, "LastName", OtherPlayer);
				string me = Name(game, "FirstName", "(select PlayerID from UserDatabaseEntity)"), myLast = Name(game, "LastName", "(select PlayerID from UserDatabaseEntity)");
				game.Do("click squadButton");
				game.Do(ClickCard(game, me, myLast));
				// The user's own card never offers release.
				Assert.DoesNotContain("[release]", game.Screen);
				game.Do("click close");
				// Eight releases take the 13-player squad down to 5. The card list is rebuilt each
				// time because the cards move up after a release.
				for (var i = 0; i < 8; i++)
				{
					// Picks the first card that is neither the user nor the kept team-mate.
					var card = game.Screen.Split('\n').Select((l, n) => new { l, n }).Where(x => x.l.Contains("[cardPrefab(Clone)] ")).ToList()
						.FindIndex(x => !x.l.Contains(me + " '") && !x.l.Contains(first + " '"));
					game.Do("click cardPrefab(Clone) " + (card + 1), "click release", "click confirm");
				}
				Assert.Equal(5, Game.Count(game.Screen, "[cardPrefab(Clone)]"));
				game.Do(ClickCard(game, first, last));
				// With five players left, release is not offered even for a team-mate.
				Assert.DoesNotContain("[release]", game.Screen);
			}
		}

		[Fact]
		public void ReleasingAPickedPlayerTakesHimOutOfTheMatchDayLineUpAndTheSaveStillLoads()
		{
			var dir = Game.Career();
			using (var game = new Game(dir))
			{
				// The next day opens the squad pick; the extra button and confirm make the pick.
				// Any text messages that follow are confirmed away.
				game.Do("click nextDayButton", "click extraButton", "click confirm");
				while (game.Top == "MobileView") game.Do("click confirm");
				game.Do("click squadButton");
				string picked; // a picked player whose name no team-mate shares, as the card is found by name
				// LastSelectedTeam is a comma-separated id list. Wrapping it in commas makes the
				// like match whole ids only: ",4,14," matches 4 and 14 but not 1.
				using (var save = game.Save())
					picked = save.ExecuteScalar<string>("select ID from PlayerDatabaseEntity p where ',' || (select LastSelectedTeam from UserDatabaseEntity) || ',' like '%,' || ID || ',%' and ID != (select PlayerID from UserDatabaseEntity)"
						+ " and (select count(*) from PlayerDatabaseEntity q where q.TeamID = p.TeamID and q.FirstName = p.FirstName and q.LastName = p.LastName) = 1");
				// The picked player is released, the views are closed and the next day runs to
				// match day.
				game.Do(ClickCard(game, Name(game, "FirstName", picked), Name(game, "LastName", picked)), "click release", "click confirm", "click closeButton", "click nextDayButton");
				while (game.Top == "MobileView") game.Do("click confirm");
				// The match-day line-up shows seven player slots.
				Assert.Equal(7, Game.Count(game.Screen, "playerSlotPrefab(Clone)"));
				using (var save = game.Save())
					Assert.DoesNotContain(picked, save.ExecuteScalar<string>("select LastSelectedTeam from UserDatabaseEntity").Split(','));
			}
			// Starting again on the same folder must reach the calendar, which shows the save
			// still loads after the release.
			using (var game = new Game(dir))
				Assert.Equal("CalendarView", game.Top);
		}

		[Fact]
		public void TrainingALockedCoachOpensTheShopThenAPlayerTrainsDaily()
		{
			using (var game = new Game(Game.Career()))
			{
				game.Do("click squadButton", "click training");
				// The attacking coach starts at level 0 and locked.
				Assert.Contains("title: ATTACKING COACH (lvl 0)", game.Screen);
				game.Do("click unlockButton");
				// Unlocking opens the shop. The sixth upgrade button raises the coach to level 1.
				Assert.StartsWith("== ShopView(Clone)", game.Screen.TrimStart('>', ' '));
				game.Do("click upgradeButton 6", "click close");
				Assert.Contains("title: ATTACKING COACH (lvl 1)", game.Screen);
				Assert.Contains("label: Add Player", game.Screen);
				Assert.Contains("label: Unlocked at lvl 3", game.Screen);
				game.Do("click slotButton");
				Assert.Equal(1, Game.Count(game.Screen, "== PlayerPoolView(Clone)"));
				Assert.Contains("title: Select Player\n", game.Screen);
				// Puts the first pool player into the coach's slot.
				game.Do("click elementPrefab(Clone) 1", "click confirm");
				System.Collections.Generic.List<Stat> before;
				// Stats are taken before the day passes so the trained player can be compared
				// afterwards.
				using (var save = game.Save())
					before = save.Query<Stat>("select ID, Shooting, ShootingXP from PlayerDatabaseEntity where TeamID = " + UserTeam);
				Assert.Contains("[removeButton]", game.Screen);
				game.Do("click close", "click closeButton", "click nextDayButton");
				using (var save = game.Save())
				{
					// The player in the first Shooting slot must have gained either the stat or
					// the XP toward it.
					var trained = save.Query<Stat>("select ID, Shooting, ShootingXP from PlayerDatabaseEntity where ID = (select PlayerID from TrainingSlotDatabaseEntity where Stat = 'Shooting' and SlotIndex = 0)").Single();
					var old = before.Single(p => p.ID == trained.ID);
					Assert.True(trained.Shooting > old.Shooting || trained.ShootingXP > old.ShootingXP);
				}
				// Removing the player puts the slot back to "Add Player".
				game.Do("click squadButton", "click training", "click removeButton");
				Assert.Contains("label: Add Player", game.Screen);
				Assert.DoesNotContain("[removeButton]", game.Screen);
			}
		}

		[Fact]
		public void NotificationsReadReadAllDeleteViewPlayerAndTheHubCount()
		{
			// An unread notification that names the team-mate is seeded, together with an injury
			// for that player.
			var dir = Game.Career("insert into NotificationDatabaseEntity (CreatedDate, HasBeenRead, Body, Title, PrimaryPlayerID, Type) values (0, 0, 'A word, gaffer.', 'Player news', " + OtherPlayer + ", 5)",
				"insert into InjuryDatabaseEntity (PlayerID, DaysLeft, Name) values (" + OtherPlayer + ", 5, 'Twisted Ankle')");
			using (var game = new Game(dir))
			{
				// Two unread messages: the seeded one and the welcome message the career starts
				// with.
				Assert.Contains("unreadMessagesAmount: 2", game.Screen);
				game.Do("click notificationsButton");
				Assert.Contains("unread: 2", game.Screen);
				// Only the seeded message has a player, so only one viewPlayer button is shown.
				Assert.Equal(1, Game.Count(game.Screen, "[viewPlayer]"));
				game.Do("click viewPlayer");
				Assert.Contains("nameText: " + Name(game, "FirstName", OtherPlayer), game.Screen);
				Assert.Contains("[InjuryButton]", game.Screen);
				Assert.DoesNotContain("[magicSpray]", game.Screen);   // no paid action on a card opened from a message
				// "read 2" opens the welcome message, which drops the unread count to 1.
				game.Do("click close", "click read 2");
				Assert.Contains("== MobileView(Clone)", game.Screen);
				Assert.Contains("text: Welcome to", game.Screen);
				game.Do("click confirm");
				Assert.Contains("unread: 1", game.Screen);
				// Deleting the welcome message and then reading all leaves nothing unread.
				game.Do("click delete 2", "click readAll");
				Assert.Contains("unread: 0", game.Screen);
				Assert.DoesNotContain("title: Welcome!", game.Screen);
				game.Do("click close");
				// At zero unread, the hub hides its counter line.
				Assert.DoesNotContain("unreadMessagesAmount", game.Screen);
				// The next day saves. The deleted welcome message is gone, and the seeded one is
				// stored as read.
				game.Do("click nextDayButton");
				using (var save = game.Save())
				{
					Assert.Equal(0, save.ExecuteScalar<int>("select count(*) from NotificationDatabaseEntity where Title = 'Welcome!'"));
					Assert.Equal(1, save.ExecuteScalar<int>("select HasBeenRead from NotificationDatabaseEntity where Title = 'Player news'"));
				}
			}
		}

		[Fact]
		public void SettingsSoundIsKeptAcrossStartsWebsiteAndRestartConfirm()
		{
			var dir = Game.Career();
			using (var game = new Game(dir))
			{
				game.Do("click settingsButton", "click sound");
				// Turning sound off is written straight to the prefs file as sound-state 0.
				Assert.Contains("\"sound-state\":0", Prefs(game));
				Assert.Contains("Opening http", game.Do("click website"));
				game.Do("click restart");
				Assert.Contains("title: Delete Save", game.Screen);
				game.Do("click cancel");
				// Cancelling the delete-save popup closes it without restarting.
				Assert.DoesNotContain("== PopupView", game.Screen);
			}
			// A second start reads the sound setting back from the prefs file, and toggling it
			// again writes 1.
			using (var game = new Game(dir))
			{
				Assert.Contains("\"sound-state\":0", Prefs(game));
				game.Do("click settingsButton", "click sound");
				Assert.Contains("\"sound-state\":1", Prefs(game));
			}
		}

		[Fact]
		public void EscapeClosesTheTopViewOnly()
		{
			using (var game = new Game(Game.Career()))
			{
				game.Do("click squadButton");
				game.Do(ClickCard(game, Name(game, "FirstName", OtherPlayer), Name(game, "LastName", OtherPlayer)), "click release");
				// Escape closes only the release confirmation and leaves the player card open.
				game.Do("key escape");
				Assert.StartsWith("== PlayerCardView(Clone)", game.Screen.TrimStart('>', ' '));
				game.Do("key escape");
				Assert.StartsWith("== SquadView(Clone)", game.Screen.TrimStart('>', ' '));
				// Three escapes close the trophies, league and squad views in that order.
				game.Do("click league", "click torphies", "key escape", "key escape", "key escape");
				Assert.StartsWith("== CalendarView(Clone)", game.Screen.TrimStart('>', ' '));
				game.Do("click settingsButton", "key escape", "key escape");
				Assert.StartsWith("== CalendarView(Clone)", game.Screen.TrimStart('>', ' '));
				// Escape from the shop opened by unlock returns to training.
				game.Do("click squadButton", "click training", "click unlockButton", "key escape");
				Assert.Equal("TrainingView", game.Top);
				game.Do("key escape", "key escape", "click notificationsButton", "click read", "key escape");
				Assert.Equal("NotificationsView", game.Top);
				game.Do("key escape", "click coinButton", "key escape", "click transfersButton", "key escape", "click playerReward", "key escape");
				Assert.Equal("CalendarView", game.Top);
				using (var save = game.Save())
					Assert.Equal(13, save.ExecuteScalar<int>("select count(*) from PlayerDatabaseEntity where TeamID = " + UserTeam));
			}
		}
	}
}
