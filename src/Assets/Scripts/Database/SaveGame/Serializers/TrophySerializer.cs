/*
 * Copies a trophy's ID, name and owning TeamID straight across in both directions, so the team
 * link stays a plain ID on the model.
 */
using Assets.Scripts.Models;
using System;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class TrophySerializer : Serializer<Trophy, TrophyDatabaseEntity>
	{
		public override TrophyDatabaseEntity Convert(Trophy model)
		{
			return new TrophyDatabaseEntity() {
				ID = model.ID,
				TeamID = model.TeamID,
				Name = model.Name
			};
		}

		public override Trophy Convert(TrophyDatabaseEntity entity)
		{
			return new Trophy() {
				ID = entity.ID,
				TeamID = entity.TeamID,
				Name = entity.Name
			};
		}
	}
}
