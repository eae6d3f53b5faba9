/*
 * Shows a strip of seven days starting at the calendar's current day, each with weekday, month,
 * day number and the opponent of any user match on that date. Setup creates seven day objects, one
 * per holder, plus a hidden spare. AnimateToNextDay slides days 1 to 6 into the previous holder,
 * fills the spare as the new seventh day, and recycles the old first day as the next spare, so the
 * list order always mirrors the holder order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Audio;
using Assets.Scripts.Models.Calendar;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.ViewComponents.Calendar;

namespace Assets.Scripts.Views
{
    class CalendarView : BaseView
    {
        /// <summary>
        /// At least seven holders are needed; days[i] sits in dayHolders[i].
        /// </summary>
        public Transform[] dayHolders;
        public Button nextDayButton;
        public CalendarDay calendarDayPrefab;
        public RectTransform calendarContainer;
        public MusicPlayer bgMusic;
        public Button transfersButton;
        public Button squadButton;
        public Button shopButton;
        public Button settingsButton;
        public Button notificationsButton;
        public Button coinButton;
        public Button playerReward;
        public ViewComponents.VideoRewardView advertButton;
        public GameObject rewardsIcon;
        public ViewComponents.LeagueTable.LeagueTableView table;
        public Text unreadMessagesAmount;
        public Text teamName;
        public GameObject unreadMessagesParent;

        private Assets.Scripts.Models.Calendar.Calendar calendar;
        private Assets.Scripts.Models.Team userTeam;
        /// <summary>
        /// The off-screen day object that is reused as the new last day on each shift.
        /// </summary>
        private CalendarDay spareDay;
        /// <summary>
        /// Counts finished slide animations; onComplete fires when it reaches 6.
        /// </summary>
        private int daysCompletedAnimation;
        private List<CalendarDay> days;

        public void Setup(Assets.Scripts.Models.Calendar.Calendar calendarModel, Assets.Scripts.Models.Team userTeam)
        {

            days = new List<CalendarDay>();
            this.userTeam = userTeam;

            calendar = calendarModel;
            for (var i = 0; i < 7; i++)
            {
                var calendarDay = Instantiate(calendarDayPrefab);
                calendarDay.transform.SetParent(calendarContainer, false);
                calendarDay.transform.SetParent(dayHolders[i], false);
                days.Add(calendarDay);
                SetupCalendarDay(calendarDay, i);
            }
            spareDay = Instantiate(calendarDayPrefab);
            spareDay.transform.SetParent(calendarContainer, false);
            spareDay.gameObject.SetActive(false);
        }

        /// <summary>
        /// The date is CurrentDay plus dayNumber, so dayNumber 6 shows the day six days after the
        /// current one. The first "match" event on that date that involves the user sets the icon
        /// and the opponent name; otherwise both are cleared.
        /// </summary>
        private void SetupCalendarDay(CalendarDay day, int dayNumber)
        {
            var date = calendar.CurrentDay.AddDays(dayNumber);
            day.dayText.text = date.DayOfWeek.ToString();
            day.monthText.text = date.ToString("MMM", CultureInfo.InvariantCulture);
            day.dayNumberText.text = string.Empty + date.Day;
            var todaysEvents = calendar.Events.Where(e => e.When.Date == date.Date).ToList();
            // The && short-circuits, so the Fixture cast runs only on events whose type is
            // "match".
            var fixture = todaysEvents.FirstOrDefault(e => e.EventType == "match" && ((Fixture)e.CalendarEventArgs).InvolvesUser);
            if (fixture != null)
            {
                day.icon.gameObject.SetActive(true);
                var args = (Fixture)fixture.CalendarEventArgs;
                // This is a reference comparison: if the home team is not the user's team, the
                // home team is the opponent; otherwise the away team is.
                var other = args.HomeTeam != userTeam ? args.HomeTeam : args.AwayTeam;
                day.eventText.text = other.Name;
            }
            else
            {
                day.icon.gameObject.SetActive(false);
                day.eventText.text = string.Empty;
            }
        }

        /// <summary>
        /// This is called after the calendar has already advanced, so offset 6 from the new current
        /// day is the day that enters on the right.
        /// </summary>
        public void AnimateToNextDay(Action onComplete)
        {
            daysCompletedAnimation = 0;
            for (var i = 1; i < 7; i++)
            {

                var day = days[i];
                var parent = dayHolders[i - 1];
                // Passing true for worldPositionStays keeps the day at its current screen
                // position, so the lerp visibly moves it into the new holder.
                day.transform.SetParent(dayHolders[i - 1], true);
                Lerper.LerpTransform(day.transform, parent.position, () =>
                    {
                        daysCompletedAnimation++;
                        if (daysCompletedAnimation == 6)
                        {
                            onComplete();
                        }
                    });
            }    
            // The spare becomes the new seventh day in holder 6. It is appended to the list, then
            // the old first day is hidden, becomes the spare and is removed, which keeps seven
            // entries in holder order.
            SetupCalendarDay(spareDay, 6);
            spareDay.transform.SetParent(dayHolders[6], false);
            // Makes the recycled day fully opaque before showing it.
            spareDay.canvasGroup.alpha = 1;
            spareDay.gameObject.SetActive(true);
            days.Add(spareDay);
            spareDay = days[0];
            spareDay.gameObject.SetActive(false);
            days.RemoveAt(0);
        }
    }
}
