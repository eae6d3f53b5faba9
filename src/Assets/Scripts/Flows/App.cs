/*
 * Boots the game. The constructor tries to load the saved SQLite database when it exists and
 * otherwise starts a new game. Both paths end in HandleGameLoadedComplete, which saves and opens
 * the calendar flow. Each App also listens for GameEvents.OnRestart to delete the save file, and
 * unsubscribes once it has done so.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Events;
using Assets.Scripts.Helpers;
using System.IO;
using UnityEngine;
using UnityEngine.Analytics;

namespace Assets.Scripts.Flows
{
	public class App
	{
		public App()
		{
			GameEvents.OnRestart += HandleGameRestarted;

			string path = string.Format("{0}/{1}", Application.persistentDataPath, SaveGameData.DATABASE_NAME
			);

			if (File.Exists(path))
			{
				try
				{
					LoadGameFlow loadGameFlow = new LoadGameFlow();
					loadGameFlow.OnLoadGameComplete += HandleGameLoadedComplete;
					// If loading fails, the save data is cleared before the new game starts, so it
					// begins from an empty save.
					loadGameFlow.OnLoadingFailed += () =>
					{
						GenericSingleton<SaveGameData>.Instance.Clear(true);
						NewGame();
					};
				}
				catch
				{
					// An exception thrown while setting up the load flow also falls back to a new
					// game.
					NewGame();
				}
			}
			else
			{
				NewGame();
			}
		}

		private void HandleGameRestarted()
		{
			string path = string.Format("{0}/{1}", Application.persistentDataPath, SaveGameData.DATABASE_NAME
			);

			File.Delete(path);

			// Unsubscribing stops this App from reacting to later restarts. The App that
			// RestartGame creates subscribes afresh.
			GameEvents.OnRestart -= HandleGameRestarted;
		}

		private void NewGame()
		{
			Analytics.CustomEvent("started-new-game", new System.Collections.Generic.Dictionary<string, object>
			{
				{ "device-id", SystemInfo.deviceUniqueIdentifier}
			});

			// The per-save counters kept in PlayerPrefs are reset so that values from an earlier
			// game do not carry over.
			PlayerPrefs.SetInt(CalendarFlow.GAMES_PLAYED_KEY, 0);
			PlayerPrefs.SetString(ViewComponents.MatchRewardButton.LAST_DATE_KEY, string.Empty);
			PlayerPrefs.SetInt(ViewComponents.MatchRewardButton.GAMES_PLAYED_KEY_TODAY, 0);

			NewGameFlow newGameFlow = new NewGameFlow();
			newGameFlow.OnNewGameComplete += HandleGameLoadedComplete;
		}

		private void HandleGameLoadedComplete()
		{
			GenericSingleton<SaveGameData>.Instance.Save();

			ViewComponents.MatchRewardButton.RefreshGamesPlayed();

			new CalendarFlow();
		}
	}
}
