using System.Text.RegularExpressions;
using System.Threading;
using Assets.Scripts;
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Events;
using Assets.Scripts.Events.Handlers;
using Assets.Scripts.Helpers;
using Assets.Scripts.IAP;
using Assets.Scripts.Models.Competition;
using Assets.Scripts.ViewComponents;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>Coins, shop, recruitment, rewards and adverts, from the calendar hub through the player.</summary>
	public class CoinsTests
	{
		/// <summary>
		/// Each call starts a new player on its own fresh data folder, so no test sees another
		/// test's coins or save.
		/// </summary>
		private static Game Hub()
		{
			var game = new Game();
			game.Do("click skipOnboarding", "click confirm");
			return game;
		}

		/// <summary>
		/// Cuts the screen down to the top view, from the first "== " header up to the next one.
		/// For "== A\nx\n== B\ny" it gives "== A\nx", so text from views underneath cannot satisfy
		/// an assertion. A screen with no header throws.
		/// </summary>
		private static string TopView(Game game) { var s = game.Screen.Substring(game.Screen.IndexOf("== ")); var i = s.IndexOf("\n== "); return i < 0 ? s : s.Substring(0, i); }

		/// <summary>
		/// Reads what the game has written to SaveGame.db, through a read-only connection that is
		/// opened and closed on each call.
		/// </summary>
		private static int Coins(Game game) { using (var save = game.Save()) return save.ExecuteScalar<int>("select Coins from UserDatabaseEntity"); }

		/// <summary>Plays on from the hub until the given number of matches ended.</summary>
		private static void PlayMatches(Game game, int matches)
		{
			// Clicking continue moves off EndOfMatchView. Without it the next PlayUntil would
			// return at once and count the same match twice.
			for (var i = 0; i < matches; i++) { game.PlayUntil("EndOfMatchView"); game.Do("click continueBtn"); }
		}

		/// <summary>From the hub: the Small Flyer advert (30 coins), then the days up to the first squad pick, back on the hub.</summary>
		private static void PlaceAdvertAndWait(Game game)
		{
			game.Do("click transfersButton", "click newAdvertButton");
			Assert.Contains("nameText: Small Flyer", game.Screen);
			game.Do("click buyButton", "click closeButton", "click nextDayButton");
			BackToHub(game);
		}

		/// <summary>Picks the squad (auto) and reads the phone text when they come up, until the hub is on top.</summary>
		private static void BackToHub(Game game)
		{
			// At most ten steps, so a screen that never leads back fails on the assertion instead
			// of looping.
			for (var i = 0; i < 10 && game.Top != "CalendarView"; i++)
				game.Do(game.Top == "PlayerPoolView" ? new[] { "click extraButton", "click confirm" } : new[] { "click confirm" });
			Assert.Equal("CalendarView", game.Top);
		}

		[Fact]
		public void AnAdvertBringsPlayersToScoutAndSignUntilItExpires()
		{
			using (var game = Hub())
			{
				game.Do("click advertButton", "click close");   // 350 coins, so a response can be scouted and signed
				PlaceAdvertAndWait(game);
				// 350 from the hub's advert, less 30 for the Small Flyer.
				Assert.Equal(320, Coins(game));
				game.Do("click transfersButton");
				Assert.Matches(@"\[activeAdvert\] \d+ responses, \d+ days left", game.Screen);
				// The signing price is read from the button, so the sum below holds whatever price
				// the response asks.
				var cost = int.Parse(Regex.Match(game.Screen, @"\[signButton\] (\d+)").Groups[1].Value);
				game.Do("click signButton");
				Assert.Contains("[scoutPlayerButton] 35", game.Screen);
				game.Do("click scoutPlayerButton");
				Assert.Contains("scoutReportBestStatText: ", game.Screen);
				var name = Regex.Match(game.Screen, @"responsePlayerName: (.+)").Groups[1].Value;
				game.Do("click signPlayerButton");
				Assert.Contains("== PlayerAddedView(Clone)", game.Screen);
				game.Do("click close", "click activeAdvert");
				Assert.Contains("== AdvertResponsesView(Clone)", game.Screen);
				// Only the top view is searched, so the name still showing on views beneath does
				// not count.
				Assert.DoesNotContain("nameText: " + name, TopView(game));
				game.Do("click closeButton", "click closeButton");
				using (var save = game.Save())
				{
					// 320, less 35 for scouting, less the signing price. The squad grows from 13
					// to 14.
					Assert.Equal(320 - 35 - cost, save.ExecuteScalar<int>("select Coins from UserDatabaseEntity"));
					Assert.Equal(14, save.ExecuteScalar<int>("select count(*) from PlayerDatabaseEntity where TeamID = (select TeamID from UserDatabaseEntity)"));
				}

				PlayMatches(game, 1);
				game.Do("click nextDayButton");   // the advert comes down; the signed player stays
				BackToHub(game);
				using (var save = game.Save())
				{
					// After expiry the advert rows are gone and exactly one expiry notice exists,
					// while the signed player is kept.
					Assert.Equal(0, save.ExecuteScalar<int>("select count(*) from RecruitmentAdDatabaseEntity"));
					Assert.Equal(1, save.ExecuteScalar<int>("select count(*) from NotificationDatabaseEntity where Title = 'Advert expired'"));
					Assert.Equal(14, save.ExecuteScalar<int>("select count(*) from PlayerDatabaseEntity where TeamID = (select TeamID from UserDatabaseEntity)"));
				}
			}
		}

		[Fact]
		public void AnUpgradeIsLevelledUpForCoins()
		{
			using (var game = Hub())
			{
				game.Do("click coinButton");
				Assert.Contains("[videoReward]", game.Screen);
				game.Do("click upgradesButton", "click upgradeButton");
				Assert.Contains("benefits: Current: 10% → Next: 20%", game.Screen);
				// The newline and indentation tie the 30 to the level-2 line of the same upgrade.
				Assert.Contains("costText: 30\n        nextLevelText: 2", game.Screen);
				using (var save = game.Save())
				{
					// A new career starts with 100 coins, so 80 left means level 1 took 20. Level
					// 2 is priced at 30.
					Assert.Equal(80, save.ExecuteScalar<int>("select Coins from UserDatabaseEntity"));
					Assert.Equal(1, save.ExecuteScalar<int>("select Level from UpgradeDatabaseEntity where UpgradeID = 'scouting-network'"));
				}
			}
		}

		[Fact]
		public void OutOfCoinsOffersTheShopOrAVideoThatPays()
		{
			using (var game = Hub())
			{
				// A new career's 100 coins cannot pay for it, so the out-of-coins view opens.
				game.Do("click transfersButton", "click newAdvertButton", "click buyButton 4");   // the TV Ad costs 300
				Assert.Contains("== OutOfCoinsView(Clone)", game.Screen);
				game.Do("click shop");
				Assert.Contains("[coins500] 500 coins", TopView(game));
				game.Do("click close", "click buyButton 4", "click video");
				Assert.Contains("message: You have earned 250 coins!", TopView(game));
				// The career's 100 plus the video's 250.
				Assert.Equal(350, Coins(game));
				game.Do("click close", "click CloseButton", "click closeButton", "click advertButton");   // the hub's advert button
				Assert.Contains("== CurrencyRewardView(Clone)", game.Screen);
				// The hub's advert pays another 250: 350 + 250 = 600.
				Assert.Equal(600, Coins(game));
			}
		}

		[Fact]
		public void ThreeMatchesBringTheMatchRewardAndAnAdvert()
		{
			using (var game = Hub())
			{
				game.Do("click collect");
				Assert.Contains("body: Play 3 more matches to collect your reward!", game.Screen);
				game.Do("click confirm");
				PlayMatches(game, 3);
				// Read after the three matches, so the +10 below counts only the collect.
				var coins = Coins(game);
				game.Do("click collect");
				// The message is compared as printed, spacing included.
				Assert.Contains("body: You have gained 10 for playing 3  matches today!", game.Screen);
				game.Do("click confirm");
				Assert.DoesNotContain("[collect]", game.Screen);
				Assert.Equal(coins + 10, Coins(game));

				// The advert is reported on the player's error output, which is read on a
				// background task. This polls for up to 50 × 100 ms = 5 s, then requires the
				// advert exactly once.
				for (var i = 0; i < 50 && !game.Errors.Contains("Advert shown: video"); i++) Thread.Sleep(100);
				Assert.Single(Regex.Matches(game.Errors, "Advert shown: video"));
				using (var save = game.Save())
					Assert.Equal(1, save.ExecuteScalar<int>("select count(*) from NotificationDatabaseEntity where Title = 'Thanks for watching'"));
			}
		}

		[Fact]
		public void ThePlayerRewardScreenListsTheChallenges()
		{
			using (var game = Hub())
			{
				game.Do("click playerReward");
				Assert.Contains("== PlayerRewardView(Clone)", game.Screen);
				Assert.Contains("title: Play 10 Games", game.Screen);
				Assert.Contains("title: Earn 100 coins", game.Screen);
				Assert.Contains("[reward] (disabled)", game.Screen);
			}
		}

		[Fact]
		public void TheRewardPlayerForCompletedChallengesJoinsTheSavedSquad()
		{
			const string squad = "select count(*) from PlayerDatabaseEntity where TeamID = (select TeamID from UserDatabaseEntity)";
			// Played = 10 meets "Play 10 Games". TotalCoinsEarned = 0 keeps "Earn 100 coins"
			// unmet, so the reward stays disabled until the hub's advert pays coins.
			var dir = Game.Career("update TeamStatsDatabaseEntity set Played = 10, Won = 3, Banter = 25 where TeamID = (select TeamID from UserDatabaseEntity)",
				"update UserDatabaseEntity set TotalCoinsEarned = 0");
			using (var game = new Game(dir))
			{
				int players;
				using (var save = game.Save()) players = save.ExecuteScalar<int>(squad);
				game.Do("click playerReward");
				Assert.Contains("[reward] (disabled)", game.Screen);
				// The advert's coins complete the second challenge. The reward screen is then
				// reopened so it shows the button enabled.
				game.Do("click close", "click advertButton", "click close", "click playerReward", "click reward");
				Assert.Contains("== PlayerAddedView(Clone)", game.Screen);
				using (var save = game.Save()) Assert.Equal(players + 1, save.ExecuteScalar<int>(squad));
			}
		}

		[Fact]
		public void APurchaseIsRefusedUnpaidAndNothingIsCredited()
		{
			using (var game = Hub())
			{
				// With no approval given, both the coin pack and the advert removal end in a
				// failed purchase.
				game.Do("click coinButton", "click investmentButton", "click coins5000");
				Assert.Contains("title: Purchase Failed", game.Screen);
				game.Do("click confirm", "click removeAdverts");
				Assert.Contains("title: Purchase Failed", game.Screen);
				game.Do("click confirm");
				Assert.Contains("[removeAdverts] Remove adverts", game.Screen);
				// Nothing is credited: coins stay at the new career's 100, and no removed-adverts
				// preference is written.
				Assert.Equal(100, Coins(game));
				Assert.DoesNotContain("removed-adverts", System.IO.File.ReadAllText(System.IO.Path.Combine(game.DataDir, "PlayerPrefs.json")));
			}
		}
	}

	/// <summary>The paid purchase path, which only a test's own approval gives: in-process, through the shop's IAP tab and its handlers.</summary>
	[Collection("in-process")]
	public class ApprovedPurchaseTests
	{
		[Fact]
		public void ApprovedPurchasesCreditCoinsAndRemoveTheAdverts()
		{
			// Order matters here. The data path is set before content opens, teams are generated
			// after TeamGenerator.Init, the save exists before the shop reads it, and the IAP
			// controller and advert handler are in place before any button is pressed.
			Host.DataPath = Game.NewDataDir();
			ContentGenerator.Instance.Open();
			TeamGenerator.Init();
			var team = TeamGenerator.Generate(30, false);
			var save = GenericSingleton<SaveGameData>.Instance;
			save.NewGame(team, team.Players[0], new League("Ballzone"));
			Main.iapController = new IAPController();
			AdvertEventHandler.Init();

			var shop = new ShopViewController(ShopViewController.Destination.IAP);
			Host.Frame();
			// Each product is approved by its ID just before its button is pressed.
			StoreStandIn.Current.Approve("coins.1000");
			shop.View.transform.Find("iapPage/coins1000").GetComponent<Button>().onClick.Invoke();
			StoreStandIn.Current.Approve("remove.adverts");
			var removeAdverts = shop.View.transform.Find("iapPage/removeAdverts").gameObject;
			removeAdverts.GetComponent<Button>().onClick.Invoke();

			// 100 + 1000. The save is then reloaded from disk to show the credit was written, not
			// only held in memory.
			Assert.Equal(1100, save.User.Coins);
			var loaded = new SaveGameData();
			loaded.Load();
			Assert.Equal(1100, loaded.User.Coins);
			Assert.Equal(1, PlayerPrefs.GetInt(RemoveAdvertsHandler.ADVERTS_REMOVED_KEY));
			Assert.False(removeAdverts.activeSelf);

			for (var i = 0; i < 3; i++) GameEvents.OnUserMatchPlayed.Dispatch(null);
			Assert.Equal(3, PlayerPrefs.GetInt("matches-played"));   // no advert after the third match, so the count is not reset
		}
	}
}
