/*
 * Holds the user's save-game profile: coins, flags, chosen player and team, and last selected
 * line-up. AddCoins and SpendCoins change the balance and raise OnCurrencyChanged with a signed
 * amount and a reason. CanAfford only compares and changes nothing.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Models;

namespace Assets.Scripts.Database.SaveGame
{
	public class User : IModel
	{
		public User(int coins)
		{
			this.Coins = coins;
			this.Flags = new List<string>();
			this.LastSelectedTeam = new List<Player>();
		}

		public event Action<int, string> OnCurrencyChanged;

		public int? ID { get; set; }

		public List<string> Flags { get; set; }

		public Player Player { get; private set; }

		public Team Team { get; private set; }

		public int Coins { get; private set; }

		public int TotalCoinsEarned { get; set; }

		public List<Player> LastSelectedTeam { get; private set; }

		public void SetTeam(Team team)
		{
			this.Team = team;
		}

		public void SetPlayer(Player player)
		{
			this.Player = player;
		}

		public void SetSelectedTeam(List<Player> players)
		{
			this.LastSelectedTeam = players;
		}

		public void AddCoins(int amount, string reason = "")
		{
			this.Coins += amount;
			// Grows by any added amount, even a negative one, while spending never lowers it.
			this.TotalCoinsEarned += amount;
			if (this.OnCurrencyChanged != null) {
				this.OnCurrencyChanged(amount, reason);
			}
		}

		public void SpendCoins(int amount, string reason)
		{
			// There is no lower bound here: a balance of 10 spending 15 leaves -5.
			this.Coins -= amount;
			if (this.OnCurrencyChanged != null) {
				this.OnCurrencyChanged(-amount, reason);
			}
		}

		public bool CanAfford(int cost)
		{
			return this.Coins >= cost;
		}
	}
}
