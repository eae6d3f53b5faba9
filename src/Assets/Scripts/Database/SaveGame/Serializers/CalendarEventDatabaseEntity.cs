/*
 * Row shape for one calendar event as stored by sqlite-net, keyed by an auto-incremented ID and
 * tied to its calendar through CalendarID.
 */
using System;
using SQLite;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class CalendarEventDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }

		public int? CalendarID { get; set; }

		public DateTime When { get; set; }

		public string EventType { get; set; }
	}
}
