/*
 * Offers a daily coin reward once MATCHES_REQUIRED matches have been played, keeping its state in
 * PlayerPrefs. Awake hides the button if the reward was collected less than a day ago; otherwise
 * it shows progress and wires the click. The static RefreshGamesPlayed clears the match count when
 * its stored date is a day or more old. A click grants the coins only when the count has reached
 * the target, then stores today's date and clears the count.
 */
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Views;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents
{
	public class MatchRewardButton : MonoBehaviour
	{
		public const string LAST_DATE_KEY = "last-match-reward-date";
		public const string GAMES_PLAYED_KEY_TODAY = "matches-played-today";
		public const string RESET_GAMES_PLAYED_DATE = "reset-matches-played-date";
		public const int MATCHES_REQUIRED = 3;

		[SerializeField]
		private Button collect;

		[SerializeField]
		private Text title;

		[SerializeField]
		private Text rewardText;

		[SerializeField]
		private int rewardAmount;

		private int gamesPlayed;

		private void Awake()
		{
			Refresh();
			// Refresh may have just deactivated the object, in which case the text and click
			// listener are not set up.
			if (gameObject.activeSelf == true)
			{
				gamesPlayed = PlayerPrefs.GetInt(GAMES_PLAYED_KEY_TODAY, 0);
				title.text = "Play " + MATCHES_REQUIRED + " matches today to gain coins (" + gamesPlayed + "/" + MATCHES_REQUIRED + ")";
				rewardText.text = rewardAmount.ToString();
				collect.onClick.AddListener(HandleClicked);
			}
		}

		public void Refresh()
		{
			string str = PlayerPrefs.GetString(LAST_DATE_KEY, string.Empty);
			if (!string.IsNullOrEmpty(str))
			{
				// Dates are stored with ToShortDateString, so the time part parses as midnight.
				// Collecting at 20:00 and opening at 00:01 the next day gives 1 day and 1 minute,
				// Days is 1, and the button stays visible.
				DateTime lastPlayed = Convert.ToDateTime(str);
				TimeSpan elapsed = DateTime.Now.Subtract(lastPlayed);
				if (elapsed.Days < 1)
				{
					gameObject.SetActive(false);
				}
			}
		}
		
		public static void RefreshGamesPlayed()
		{
			string str = PlayerPrefs.GetString(RESET_GAMES_PLAYED_DATE, string.Empty);
			if (!string.IsNullOrEmpty(str))
			{
				DateTime lastPlayed = Convert.ToDateTime(str);
				TimeSpan elapsed = DateTime.Now.Subtract(lastPlayed);
				// Same midnight-based comparison: the count is cleared on the first call made on a
				// later calendar date.
				if (elapsed.Days >= 1)
				{
					PlayerPrefs.SetInt(GAMES_PLAYED_KEY_TODAY, 0);
				}
			}
			// Restamped on every call, including the first one when no date was stored yet.
			PlayerPrefs.SetString(RESET_GAMES_PLAYED_DATE, DateTime.Now.ToShortDateString());
		}

		private void HandleClicked()
		{
			gamesPlayed = PlayerPrefs.GetInt(GAMES_PLAYED_KEY_TODAY, 0);
			// Built before the check and replaced when the target is met, so the "more matches"
			// text is only shown while gamesPlayed is below MATCHES_REQUIRED.
			string msg = "Play " + (MATCHES_REQUIRED - gamesPlayed) + " more matches to collect your reward!";
			if (gamesPlayed >= MATCHES_REQUIRED)
			{
				gameObject.SetActive(false);
				GenericSingleton<SaveGameData>.Instance.User.AddCoins(rewardAmount, "match-reward-button");
				msg = "You have gained " + rewardAmount + " for playing " + MATCHES_REQUIRED + "  matches today!";

				// Stamping today makes Refresh hide the button until the next calendar day.
				PlayerPrefs.SetString(LAST_DATE_KEY, DateTime.Now.ToShortDateString());
				PlayerPrefs.SetInt(GAMES_PLAYED_KEY_TODAY, 0);
				PlayerPrefs.SetString(RESET_GAMES_PLAYED_DATE, DateTime.Now.ToShortDateString());
			}
			new PopupViewController("Match Reward", msg, "Ok");
			
		}
	}
}
