/*
 * A model, with IModel's ID, that holds a settable CalendarEvent.
 */
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models.Calendar.Events;

namespace Assets.Scripts.Models.Calendar
{
    public interface ICalendarEventArgs : IModel
    {
        CalendarEvent CalendarEvent { get; set; }
    }
}
