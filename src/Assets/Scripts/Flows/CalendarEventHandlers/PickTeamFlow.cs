/*
 * Handles the weekly pick-team calendar event. A player pool view lets the user choose players,
 * optionally auto-selected. On confirmation the choice is stored on the saved user, and a phone
 * view opens with a text message listing the squad. Sending that text closes both views and
 * signals onComplete to the calendar.
 */
using Assets.Scripts.Events;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Calendar;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Notifications;
using Assets.Scripts.Views;
using Assets.Scripts.Views.Mobile;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Flows.CalendarEventHandlers
{
	public class PickTeamFlow : ICalendarEventHandler
	{
		private Models.Team team;
		public PickTeamFlow(Models.Team team)
		{
			this.team = team;
		}
		public void HandleEvent(CalendarEvent evt, System.Action onComplete)
		{
			PlayerPoolViewController pool = new PlayerPoolViewController(team, 8, 5);

			pool.OnConfirmed += (players) =>
			{
					// Storing the selection happens at confirmation, before the text is sent.
					Database.SaveGame.SaveGameData save = GenericSingleton<Database.SaveGame.SaveGameData>.Instance;

					save.User.SetSelectedTeam(players);

					MobilePhoneController phone = new MobilePhoneController(ConvertPoolToTextMessage(players));
					// The pool stays open under the phone view until the text is sent. Only then
					// are both closed and the calendar resumed.
					phone.OnSendText += () =>
					{
						pool.Close();
						phone.Close();
						onComplete();
					};
			};

			// Auto-select runs after OnConfirmed is attached.
			pool.EnableAutoSelect();
		}

		/// <summary>
		/// Builds the squad message: a greeting, a blank line, an intro line, a blank line, one "
		/// - First Last" line per player, a sign-off, and then the user's own name. For two players
		/// this gives two dash lines between the intro and the sign-off. An empty list gives just
		/// the fixed lines. The saved user must have a Player set.
		/// </summary>
		private string ConvertPoolToTextMessage(List<Player> players)
		{
			Player user = GenericSingleton<Database.SaveGame.SaveGameData>.Instance.User.Player;

			string textMessage = string.Empty;

			textMessage += "Yo lads game this week,";
			textMessage += "\n\n";
			textMessage += "Our team this week is as follows: ";
			textMessage += "\n\n";

			foreach(Player player in players)
			{
				textMessage += "  - " + player.FirstName + " " + player.LastName;
				textMessage += "\n";
			}

			textMessage += "Lets smash em lads!";
			textMessage += "\n";
			textMessage += user.FirstName + " " + user.LastName;
			textMessage += "\n";

			return textMessage;
		}
	}
}
