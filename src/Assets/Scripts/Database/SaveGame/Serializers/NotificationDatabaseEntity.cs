/*
 * Row shape for a stored notification, with the related player kept as PrimaryPlayerID and the
 * notification kind as a nullable integer in Type.
 */
using SQLite;
using System;

namespace Assets.Scripts.Database.SaveGame.Serializers {
	public class NotificationDatabaseEntity : IDatabaseEntity {

		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }
		public DateTime CreatedDate { get; set; }
		public bool HasBeenRead { get; set; }
		public string Body { get; set; }
		public string Title { get; set; }
		public int? PrimaryPlayerID { get; set; }
		public int? Type { get; set; }
	}
}
