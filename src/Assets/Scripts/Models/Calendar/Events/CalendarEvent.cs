/*
 * A dated, typed calendar entry; SetCalendarEventArgs stores the arguments and points them back at
 * this event, so args must be non-null.
 */
using Assets.Scripts.Database.SaveGame;
using System;

namespace Assets.Scripts.Models.Calendar.Events
{
    public class CalendarEvent : IModel 
    {
        public CalendarEvent()
        {

        }

        public int? ID { get; set; }
        public DateTime When { get; set; }
        public string EventType { get; set; }
        public ICalendarEventArgs CalendarEventArgs { get; private set; }
        public Calendar Calendar { get; set; }

        public void SetCalendarEventArgs(ICalendarEventArgs args)
        {
            CalendarEventArgs = args;
            args.CalendarEvent = this;
        }
    }
}
