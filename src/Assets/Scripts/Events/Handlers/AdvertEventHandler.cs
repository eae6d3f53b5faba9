/*
 * Shows a video advert every few user matches. It keeps a match counter in PlayerPrefs and hooks
 * into GameEvents.OnUserMatchPlayed through Init. When the counter reaches the threshold and an
 * advert is ready, the advert is shown. Its completion callback resets the counter and, on the
 * first completed advert only, posts an informational notification.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Notifications;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Assets.Scripts.Events.Handlers
{
	public static class AdvertEventHandler
	{
		private const string MATCHES_PLAYED_KEY = "matches-played";
		private const string WATCHED_ADVERT_KEY = "watched-advert";
		private const string ADVERT_ID = "YOUR_ADS_GAME_ID";
		private const int MATCHES_TO_PLAY_AMOUNT = 3;

		public static void Init()
		{
			if(Advertisement.isSupported && !Application.isEditor)
			{
				Advertisement.Initialize(ADVERT_ID);
			}

			GameEvents.OnUserMatchPlayed.Add(HandleMatchPlayed);
		}

		private static void HandleMatchPlayed(Fixture userFixture)
		{
			bool removedAds = PlayerPrefs.GetInt("removed-adverts", 0) == 1;
			// Trace with a threshold of 3: after the first two matches the counter is saved as 1,
			// then 2. On the third match it reaches 3 and the advert shows, with the counter left
			// unsaved at 2 until the callback resets it to 0.
			int matchesPlayed = PlayerPrefs.GetInt(MATCHES_PLAYED_KEY, 0);

			matchesPlayed++;

			if (matchesPlayed >= MATCHES_TO_PLAY_AMOUNT && Advertisement.IsReady() && !removedAds)
			{
				ShowOptions options = new ShowOptions();
				options.resultCallback = HandleAdvertComplete;

				Advertisement.Show("video", options);
			}
			else
			{
				// If no advert was ready, the count is saved anyway, so 3 becomes stored. The next
				// match then gives 4, which still meets the threshold and triggers another
				// attempt.
				PlayerPrefs.SetInt(MATCHES_PLAYED_KEY, matchesPlayed);
			}
		}

		private static void HandleAdvertComplete(ShowResult result)
		{
			// This flag makes the advert_info notification fire only once per install, whatever
			// the ShowResult was.
			var hasPlayed = PlayerPrefs.GetInt(WATCHED_ADVERT_KEY, 0) == 1;

			if(!hasPlayed)
			{
				GameText advertMessage = GenericSingleton<ContentGenerator>.Instance.GetGameText().FirstOrDefault(x => x.Type == "advert_info");

				if (advertMessage != null)
				{
					GenericSingleton<SaveGameData>.Instance.Notifications.Add(new Notification()
					{
						Type = NotificationType.Brand,
						CreatedDate = DateTime.Now,
						Body = advertMessage.Body,
						Title = advertMessage.Title
					});
				}

				PlayerPrefs.SetInt(WATCHED_ADVERT_KEY, 1);
			}

			PlayerPrefs.SetInt(MATCHES_PLAYED_KEY, 0);
		}
	}
}
