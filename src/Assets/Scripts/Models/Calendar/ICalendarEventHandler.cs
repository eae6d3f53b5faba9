/*
 * Handles a CalendarEvent and is given a callback to run on completion.
 */
using Assets.Scripts.Models.Calendar.Events;

namespace Assets.Scripts.Models.Calendar
{
    public interface ICalendarEventHandler
    {
        void HandleEvent(CalendarEvent evt, System.Action onComplete);
    }
}
