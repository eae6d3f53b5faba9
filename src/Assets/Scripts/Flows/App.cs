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

			string path = string.Format("{0}/{1}", Application.persistentDataPath, "SaveGame.db"
			);

			if (File.Exists(path))
			{
				try
				{
					LoadGameFlow loadGameFlow = new LoadGameFlow();
					loadGameFlow.OnLoadGameComplete += HandleGameLoadedComplete;
					loadGameFlow.OnLoadingFailed += () =>
					{
						GenericSingleton<SaveGameData>.Instance.Clear(true);
						NewGame();
					};
				}
				catch
				{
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
			string path = string.Format("{0}/{1}", Application.persistentDataPath, "SaveGame.db"
			);

			File.Delete(path);

			GameEvents.OnRestart -= HandleGameRestarted;
		}

		private void NewGame()
		{
			Analytics.CustomEvent("started-new-game", new System.Collections.Generic.Dictionary<string, object>
			{
				{ "device-id", SystemInfo.deviceUniqueIdentifier}
			});

			PlayerPrefs.SetInt("user-games-played", 0);
			PlayerPrefs.SetString("last-match-reward-date", string.Empty);
			PlayerPrefs.SetInt("matches-played-today", 0);

			NewGameFlow newGameFlow = new NewGameFlow();
			newGameFlow.OnNewGameComplete += HandleGameLoadedComplete;
		}

		private void HandleGameLoadedComplete()
		{
			Database.SaveGame.SaveGameData saveGameData = GenericSingleton<SaveGameData>.Instance;
			saveGameData.Save();

			ViewComponents.MatchRewardButton.RefreshGamesPlayed();

			Flows.CalendarFlow calendar = new Flows.CalendarFlow();
		}
	}
}
