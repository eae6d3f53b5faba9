/*
 * Static hub of game-wide events: two typed Signalers, three plain Action hooks, and RestartGame,
 * which wipes progress and boots a fresh App.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Flows;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Calendar.Events;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;

namespace Assets.Scripts.Events
{
	public static class GameEvents
	{
		public static readonly Signaler<Fixture> OnUserMatchPlayed = new Signaler<Fixture>();
		public static readonly Signaler<Product> OnPurchaseRestored = new Signaler<Product>();
		public static System.Action OnRestart;
		public static System.Action OnSoundStateChanged;
		public static System.Action OnRewardAdWatched;
		public static void RestartGame()
		{
			// The team rating is read first because the save data is cleared a few lines below.
			int quality = GenericSingleton<SaveGameData>.Instance.User.Team.GetOverall();

			Analytics.CustomEvent("restart-game", new System.Collections.Generic.Dictionary<string, object>
			{
				{ "team-quality", quality},
			});

			PlayerPrefs.SetString("last-reward-date", string.Empty);
			PlayerPrefs.SetString("last-daily-reward-date", string.Empty);
			RewardHelper.ResetRewardLevel();
			ContentGeneration.TeamGenerator.Init();
			GenericSingleton<SaveGameData>.Instance.Clear(true);

			// An Action field with no subscribers is null, so it is checked before invoking.
			if (OnRestart != null)
			{
				OnRestart();
			}

			// By now App's restart handler has deleted the save database. The new App therefore
			// finds no file and takes the new-game path.
			new App();
		}
	}
}
