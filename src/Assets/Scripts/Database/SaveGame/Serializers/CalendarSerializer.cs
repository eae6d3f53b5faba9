/*
 * Converts the calendar model to a small row and back, copying only its ID and CurrentDay in both
 * directions.
 */
using Assets.Scripts.Models.Calendar;
using SQLite;
using System;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class CalendarSerializer : Serializer<Calendar, CalendarDatabaseEntity>
	{
		public override CalendarDatabaseEntity Convert(Calendar model)
		{
			return new CalendarDatabaseEntity() {
				ID = model.ID,
				CurrentDay = model.CurrentDay
			};
		}

		public override Calendar Convert(CalendarDatabaseEntity entity)
		{
			return new Calendar() {
				ID = entity.ID,
				CurrentDay = entity.CurrentDay
			};
		}
	}

	/// <summary>
	/// Row for a calendar; the current in-game day is kept as a DateTime column.
	/// </summary>
	public class CalendarDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }

		public DateTime CurrentDay { get; set; }
	}

}
