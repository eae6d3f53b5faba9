/*
 * Drives the calendar screen. It listens to the calendar model's day-progressed and day-complete
 * events, wires the screen's buttons to open other screens, and runs an auto-advance mode toggled
 * by the next-day button. In auto mode, each progressed day with no events starts the strip
 * animation, and its completion waits a frame and advances again; a day with events, or a match
 * day, stops the loop. When today has matches and OnMatchDay has a subscriber, advancing hands the
 * fixtures to that subscriber instead of moving the calendar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Audio;
using Assets.Scripts.Events;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Calendar;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Notifications;

namespace Assets.Scripts.Views
{
	class CalendarViewController : BaseViewController<CalendarView>
	{
	    private Calendar calendar;
	    private Team userTeam;
	    /// <summary>
	    /// True while the calendar keeps advancing by itself; every button that opens another
	    /// screen clears it through StopAutoCalender.
	    /// </summary>
	    private bool autoNextDay;
	    private Text buttonText;

        public CalendarViewController(Calendar calendarModel, Team userTeam)
		{
            this.userTeam = userTeam;
		    // View already exists here because the base constructor created it.
		    buttonText = View.nextDayButton.GetComponentInChildren<Text>();
            calendar = calendarModel;

			calendar.OnDayProgressed += HandleDayProgressed;
			calendar.OnDayComplete += HandleDayComplete;

		    View.Setup(calendarModel, userTeam);
            View.table.Setup(userTeam.Division);
            View.transfersButton.onClick.AddListener(HandleTransfersClicked);
            View.nextDayButton.onClick.AddListener(HandleNextDayClicked);
            View.settingsButton.onClick.AddListener(HandleSettingsClicked);
		    View.notificationsButton.onClick.AddListener(HandleNotificationsClicked);
            View.squadButton.onClick.AddListener(HandleSquadButtonClicked);
		    View.coinButton.onClick.AddListener(HandleCoinsClicked);
            View.playerReward.onClick.AddListener(HandlePlayerRewardClicked);
			View.teamName.text = userTeam.Name;
            UpdateMessageCount();
            UpdateLiveViews();
		    UpdateRewardCount();
		}

	    protected override string ViewResourcePath
	    {
	        get { return "CalendarView"; }
	    }

	    public event Action<List<Fixture>> OnMatchDay;

        /// <summary>
        /// Counts unread notifications; the badge parent is shown only when the count is above
        /// zero.
        /// </summary>
        private void UpdateMessageCount()
        {
            var models = SaveGameData.Instance.Notifications.AllModels.Where(x => !x.HasBeenRead).ToArray();
            View.unreadMessagesParent.SetActive(models.Length > 0);
            if (models.Length > 0)
            {
                View.unreadMessagesAmount.text = models.Length.ToString();
                View.unreadMessagesParent.SetActive(true);
            }
        }

        /// <summary>
        /// Reads the last claim date from PlayerPrefs and hides the rewards icon when less than one
        /// whole day has passed. For example, 23 hours gives Days 0, so the icon is hidden; 25
        /// hours gives 1, so it is left as it is. A missing key leaves the icon untouched.
        /// </summary>
        private void UpdateRewardCount()
        {
            var lastRewardDateString = PlayerPrefs.GetString("last-daily-reward-date", string.Empty);

            if (!string.IsNullOrEmpty(lastRewardDateString))
            {
                var last = Convert.ToDateTime(lastRewardDateString);
                var difference = DateTime.Now.Subtract(last);

                // They should always have one when they have not claimed
                // If they have claimed then removed it, then we reset back to claimed
                if (difference.Days < 1)
                    View.rewardsIcon.SetActive(false);
            }
        }

        private void HandleCoinsClicked()
		{
            StopAutoCalender();
            new ShopViewController(ShopViewController.Destination.Rewards);
        }

	    private void HandlePlayerRewardClicked()
	    {
            StopAutoCalender();
            new PlayerRewardViewController();
        }

        private void HandleNotificationsClicked()
        {
            StopAutoCalender();
            // Refreshes the unread badge after the notifications screen closes.
            new NotificationsViewController().OnClose += UpdateMessageCount;
        }

        private void HandleTransfersClicked()
        {
            StopAutoCalender();
            new TransfersViewController();
        }

        private void HandleSquadButtonClicked()
        {
            StopAutoCalender();
            new SquadViewController(SaveGameData.Instance.User.Team);
        }

        /// <summary>
        /// If today has any matches at all, and not only the user's, auto mode and the music stop
        /// and the fixtures go to OnMatchDay; with no subscriber nothing happens. Otherwise the
        /// calendar advances one day.
        /// </summary>
        private void ProgressToNextDay()
        {
            if (calendar.TodaysMatches.Count > 0)
            {
                if (OnMatchDay != null)
                {
                    autoNextDay = false; 
                    View.bgMusic.Stop();
                    OnMatchDay(calendar.TodaysMatches);
                }
            }
            else
            {
                // Auto mode continues only if the day being left had no events. For example, a day
                // with one event makes the calendar advance once and then stop.
                autoNextDay = calendar.CurrentDayEvents.ToArray().Length == 0;
                calendar.NextDay();
            }
        }

	    private void HandleNextDayAnimaionComplete()
	    {
	        if (autoNextDay)
	        {
                // Give previous day transform time to free the child
                View.StartCoroutine(WaitThenNextDay());
	        }
	    }

        private IEnumerator WaitThenNextDay()
        {
            yield return new WaitForEndOfFrame();
            ProgressToNextDay();
        }

        /// <summary>
        /// Toggles auto mode and advances only when it becomes true, so a second click stops the
        /// loop. The label is left alone on a user match day so it keeps "Play Match".
        /// </summary>
        private void HandleNextDayClicked()
	    {
	        autoNextDay = !autoNextDay;

            if (!calendar.TodaysMatches.Any(f => f.InvolvesUser))
                buttonText.text = autoNextDay ? "Stop" : "Next";

	        if (autoNextDay)
	            ProgressToNextDay();
	    }

        /// <summary>
        /// Runs after the calendar advanced. The strip always animates, but the chained next step
        /// is passed only when auto mode is on and the new day has no events; otherwise auto mode
        /// is cleared and an empty callback is passed.
        /// </summary>
        private void HandleDayProgressed()
		{

            if (calendar.TodaysMatches.Any(f => f.InvolvesUser))
                buttonText.text = "Play Match";

            UpdateLiveViews();
            UpdateMessageCount();
            UpdateRewardCount();
            View.advertButton.Refresh();
            var todaysEvents = calendar.CurrentDayEvents;

            if(autoNextDay && todaysEvents.ToArray().Length == 0)
                View.AnimateToNextDay(HandleNextDayAnimaionComplete);
            else
            {
                autoNextDay = false;
                View.AnimateToNextDay(() => {});
            }
		}

		/// <summary>
		/// Restarts the music that ProgressToNextDay stopped for a match day and refreshes the
		/// screen; the label returns to "Next" unless auto mode is still on.
		/// </summary>
		private void HandleDayComplete()
		{
            View.bgMusic.Play();
            UpdateLiveViews();
            UpdateMessageCount();
            UpdateRewardCount();
            View.advertButton.Refresh();

		    if(!autoNextDay)
                buttonText.text ="Next";

		}

        void UpdateLiveViews()
        {
            View.table.Refresh(userTeam.Division);
        }

		private void HandleSettingsClicked()
		{
		    StopAutoCalender();
            new SettingsViewController();
		}

	    private void StopAutoCalender()
	    {
            buttonText.text = "Next";
		    autoNextDay = false;
	    }
	}
}
