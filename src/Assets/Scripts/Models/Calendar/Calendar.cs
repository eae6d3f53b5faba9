/*
 * Keeps a dated list of calendar events and advances the current day by running that day's events
 * through handlers looked up by event type. NextDay copies today's events and appends a
 * "pick-team" event when tomorrow has a match involving the user team. NextEvent then takes events
 * one at a time, and each handler calls a continuation to start the next. When the copy is empty,
 * HandleDayComplete raises OnDayComplete, moves CurrentDay forward one day and raises
 * OnDayProgressed.
 */
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models.Calendar.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
namespace Assets.Scripts.Models.Calendar
{
    public class Calendar : IModel
    {
        public Calendar()
        {
            events = new List<CalendarEvent>();
            // Starts at the machine's current date and time; GetEventsOfDay compares only the date
            // part, so the time of day never affects matching.
            CurrentDay = System.DateTime.Now;
        }

        public int? ID { get; set; }
        private List<CalendarEvent> events;
        public ReadOnlyCollection<CalendarEvent> Events { get { return events.AsReadOnly(); } }
        public System.DateTime CurrentDay { get; set; }
        public IEnumerable<CalendarEvent> CurrentDayEvents { get { return GetEventsOfDay(CurrentDay); } }
        /// <summary>
        /// Keyed by CalendarEventHandlers EventType; when this is null or has no entry for a type,
        /// that event is skipped without being handled.
        /// </summary>
        public Dictionary<string, ICalendarEventHandler> CalendarEventHandlers { get; set; }

        public event Action OnDayProgressed;
        public event Action OnDayComplete;

        public void AddEvent(CalendarEvent evt)
        {
            events.Add(evt);
            evt.Calendar = this;
        }

        public void NextDay()
        {
            //We clone the list of the waiting events
            List<CalendarEvent> cloned = CurrentDayEvents.ToList();

            List<Fixture> matchesList = TomorrowsMatches;
            //handle reminder about team selection if appropriate
            if (matchesList.Count > 0)
            {
                Fixture fixture = matchesList.FirstOrDefault(f => f.InvolvesUser);
                if (fixture != null)
                {
                    // This event is never added to the events list and has no When, so it exists
                    // only for this one pass of the day.
                    var pickTeamEvent = new CalendarEvent() { EventType = "pick-team" };
                    cloned.Add(pickTeamEvent);
                }
            }

            // The day only advances once the last handler calls its continuation; a handler that
            // never calls it leaves CurrentDay unchanged and no day events fire.
            NextEvent(cloned, () => HandleDayComplete());
        }

        public void ClearEvents()
        {
            events.Clear();
        }

        private void NextEvent(List<CalendarEvent> remainingEvents, Action onComplete)
        {
            if (remainingEvents.Count == 0)
            {
                onComplete();
                return;
            };

            CalendarEvent evt = remainingEvents[0];
            remainingEvents.Remove(evt);

            if (CalendarEventHandlers != null && CalendarEventHandlers.ContainsKey(evt.EventType))
            {
                ICalendarEventHandler handler = CalendarEventHandlers[evt.EventType];
                handler.HandleEvent(evt, () => NextEvent(remainingEvents, onComplete));
            }
            else
            {
                // Skipped events recurse synchronously, so a long run of unhandled events deepens
                // the call stack by one frame each.
                NextEvent(remainingEvents, onComplete);
            }
        }

        private void HandleDayComplete()
        {
            if (OnDayComplete != null)
            {
                // Fires before CurrentDay changes, so subscribers still see the finished day;
                // OnDayProgressed fires after the date has moved.
                OnDayComplete();
            }
            CurrentDay = CurrentDay.AddDays(1);
            if (OnDayProgressed != null)
            {
                OnDayProgressed();
            }
        }

        public IEnumerable<CalendarEvent> GetEventsOfDay(DateTime date)
        {
            return events.Where(e => e.When.Date == date.Date);
        }

        public List<Fixture> TodaysMatches
        {
            get
            {
                // The direct cast throws InvalidCastException if a "match" event carries args that
                // are not a Fixture, and yields a null entry if its args were never set.
                return CurrentDayEvents.Where(e => e.EventType == "match").Select(e => (Fixture)e.CalendarEventArgs).ToList();
            }
        }

        public List<Fixture> TomorrowsMatches
        {
            get
            {
                return GetEventsOfDay(CurrentDay.AddDays(1)).Where(e => e.EventType == "match").Select(e => (Fixture)e.CalendarEventArgs).ToList();
            }
        }
    }
}
