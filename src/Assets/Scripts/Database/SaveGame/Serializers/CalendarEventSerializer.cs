/*
 * Maps calendar events to and from their table rows. Saving flattens the Calendar reference to its
 * ID, or null when there is none; loading copies ID, When and EventType but leaves Calendar unset
 * and never reads CalendarID.
 */
using Assets.Scripts.Models.Calendar.Events;
using SQLite;
using System;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class CalendarEventSerializer : Serializer<CalendarEvent, CalendarEventDatabaseEntity>
	{
		public override CalendarEventDatabaseEntity Convert(CalendarEvent model)
		{
			return new CalendarEventDatabaseEntity() {
				ID = model.ID,
				When = model.When,
				EventType = model.EventType,
				CalendarID = model.Calendar != null ? model.Calendar.ID : null
			};
		}

		public override CalendarEvent Convert(CalendarEventDatabaseEntity entity)
		{
			return new CalendarEvent() {
				ID = entity.ID,
				When = entity.When,
				EventType = entity.EventType
			};
		}
	}
}
