/*
 * Unity component that reports session start and end to Unity Analytics. Start logs the date and
 * zeroes the calendar's games-played counter in PlayerPrefs. Pausing or quitting logs a
 * session-ended event with the seconds elapsed since startup.
 */
using Assets.Scripts.Database;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace Assets.Scripts.Events.Handlers
{
	public class AppEventsHandler : MonoBehaviour
	{
		private void Start()
		{
			string dateString = System.DateTime.Now.ToLongDateString();

			Analytics.CustomEvent("session-started", new System.Collections.Generic.Dictionary<string, object>
			{
				{ "date", dateString}
			});

      PlayerPrefs.SetInt(Flows.CalendarFlow.GAMES_PLAYED_KEY, 0);
		}

    private void OnApplicationPause(bool paused)
    {
      // Only the transition into pause is logged. Resuming sends nothing.
      if (paused)
      {
				Analytics.CustomEvent("session-ended", new Dictionary<string, object>
				{
					{ "length", Time.realtimeSinceStartup},
				});
      }
    }

    private void OnApplicationQuit()
		{
			Analytics.CustomEvent("session-ended", new Dictionary<string, object>
			{
		    { "length", Time.realtimeSinceStartup}
	    });
		}

		/// <summary>
		/// Sends the same session-ended event, with the PlayerPrefs games-played count added.
		/// </summary>
		private void SendSessionEnd()
		{
			int gamesPlayed = PlayerPrefs.GetInt(Flows.CalendarFlow.GAMES_PLAYED_KEY, 0);

			Analytics.CustomEvent("session-ended", new System.Collections.Generic.Dictionary<string, object>
			{
				{ "length", Time.realtimeSinceStartup},
				{ "games-played", gamesPlayed}
			});
		}
	}
}
