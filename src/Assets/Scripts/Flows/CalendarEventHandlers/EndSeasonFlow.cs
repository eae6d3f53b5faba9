/*
 * Handles the end-of-season calendar event. It shows a season summary with two outcomes.
 * Continuing applies promotions and relegations, builds the next season, logs the result, saves
 * and returns control through onComplete. Game over shows a popup whose button restarts the whole
 * game.
 */
using Assets.Scripts.Events;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Calendar;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;

namespace Assets.Scripts.Flows.CalendarEventHandlers
{
	public class EndSeasonFlow : ICalendarEventHandler
	{
		private Database.SaveGame.SaveGameData save = GenericSingleton<Database.SaveGame.SaveGameData>.Instance;
		private Views.PopupViewController gameOverPopup;

		private System.Action onComplete;
		private SeasonSummaryViewController summaryView;

		public void HandleEvent(CalendarEvent evt, System.Action onComplete)
		{
			this.onComplete = onComplete;
			// The summary view is given both outcome handlers, and the view decides which one
			// fires.
			this.summaryView = new SeasonSummaryViewController(HandlePopupClosed, HandleGameOverConfirmed);
		}

		private void HandlePopupClosed()
		{
			summaryView.Close();
			// Promotions and relegations run before the new season is created. The tier sent to
			// analytics below is read after both steps.
			save.League.ApplyPromotionsAndRelegations();

			NewSeasonCreator.CreateNewSeason(save.League, save.User.Team);

			Analytics.CustomEvent("end-season", new Dictionary<string, object>
			{
				{ "tier", save.User.Team.Division.Tier},
				{ "team-quality", save.User.Team.GetOverall().ToString()},
			});

			save.Save();
			// The caller continues only once the save has been written.
			onComplete();
		}

		private void HandleGameOverClosed() {
			gameOverPopup.Close();
			// On this path onComplete is not called. RestartGame builds a new App in its place.
			GameEvents.RestartGame();

			summaryView.Close();
		}

		private void HandleGameOverConfirmed()
		{
			gameOverPopup = new PopupViewController("Game Over", "Oh no, Relegated from bottom league. You must now restart from the beginning.", "Restart Game", HandleGameOverClosed);
		}
	}
}
