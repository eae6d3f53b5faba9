/*
 * Maps notifications to rows and back. The player reference is saved as its ID and is not restored
 * on load, and the type enum is stored as a nullable int.
 */
using Assets.Scripts.Notifications;
using System;

namespace Assets.Scripts.Database.SaveGame.Serializers {
	public class NotificationSerializer : Serializer<Notification, NotificationDatabaseEntity> {
		public override NotificationDatabaseEntity Convert(Notification model) {
			return new NotificationDatabaseEntity() {
				ID = model.ID,
				CreatedDate = model.CreatedDate,
				HasBeenRead = model.HasBeenRead,
				Title = model.Title,
				Body = model.Body,
				PrimaryPlayerID = model.PrimaryPlayer != null ? model.PrimaryPlayer.ID : null,
				Type = (int?)model.Type
			};
		}

		/// <summary>
		/// Casting a null Type to the non-nullable NotificationType throws
		/// InvalidOperationException, so a row must carry a type to be loaded.
		/// </summary>
		public override Notification Convert(NotificationDatabaseEntity entity) {
			return new Notification() {
				ID = entity.ID, 
				CreatedDate = entity.CreatedDate,
				HasBeenRead = entity.HasBeenRead,
				Body = entity.Body,
				Title = entity.Title,
				Type = (NotificationType)entity.Type
			};
		}
	}
}
