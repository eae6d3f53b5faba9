/*
 * Saves a career in-process and reads it back. The new career is written for a generated team, and
 * a second SaveGameData then loads it from the same data folder. The setup matches ContentTests
 * and shares its collection, since both change the static Host.DataPath. UserTests checks coin
 * spending, earning and change notices on a User alone.
 */
using System.Linq;
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models.Competition;
using UnityEngine;
using Xunit;

namespace Tests
{
	[Collection("in-process")]
	public class SaveGameTests
	{
		public SaveGameTests()
		{
			Host.DataPath = Game.NewDataDir();
			ContentGenerator.Instance.Open();
			TeamGenerator.Init();
		}

		[Fact]
		public void SaveThenLoadGivesBackTheUserTeamAndPlayers()
		{
			var save = new SaveGameData();
			var team = TeamGenerator.Generate(30, false);
			// The fourth player becomes the user's own player.
			var player = team.Players[3];
			save.NewGame(team, player, new League("Ballzone"));
			save.User.SetSelectedTeam(team.Players.Take(5).ToList());
			save.User.AddCoins(50, "test");

			var loaded = new SaveGameData();
			loaded.Load();

			// 150 is the 50 added on top of the new game's coins, which this expectation puts at
			// 100.
			Assert.Equal(150, loaded.User.Coins);
			Assert.Equal(team.Name, loaded.User.Team.Name);
			Assert.True(loaded.User.Team.IsUserTeam);
			Assert.Equal(player.ToString(), loaded.User.Player.ToString());
			// Players are compared by name and by total rating, with order ignored.
			Assert.Equal(team.Players.Select(p => p.ToString()).OrderBy(n => n), loaded.User.Team.Players.Select(p => p.ToString()).OrderBy(n => n));
			Assert.Equal(team.Players.Select(p => p.OverallRating).Sum(), loaded.User.Team.Players.Select(p => p.OverallRating).Sum());
			// The selected five come back in the order they were chosen.
			Assert.Equal(team.Players.Take(5).Select(p => p.ToString()), loaded.User.LastSelectedTeam.Select(p => p.ToString()));
			Assert.Equal("Ballzone", loaded.League.Name);
		}

		[Fact]
		public void LoadingWithoutASaveFails()
		{
			// The constructor gives a fresh folder with no save, so loading must throw.
			Assert.ThrowsAny<System.Exception>(() => new SaveGameData().Load());
		}
	}

	public class UserTests
	{
		[Fact]
		public void CoinsAreSpentAndEarnedWithNotice()
		{
			var user = new User(100);
			var notices = new System.Collections.Generic.List<string>();
			user.OnCurrencyChanged += (amount, reason) => notices.Add(amount + " " + reason);

			Assert.True(user.CanAfford(100));
			Assert.False(user.CanAfford(101));
			user.SpendCoins(30, "magic-spray");
			user.AddCoins(10, "match-reward");

			Assert.Equal(80, user.Coins);
			Assert.Equal(10, user.TotalCoinsEarned);
			// Notices carry signed amounts: spending is reported as negative and earning as
			// positive.
			Assert.Equal(new[] { "-30 magic-spray", "10 match-reward" }, notices);
		}
	}
}
