/*
 * Copies a recruitment ad's ID and remaining days to its row and back; this class stores no other
 * state of the ad.
 */
using Assets.Scripts.Models;
using System;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class RecruitmentAdSerializer : Serializer<RecruitmentAd, RecruitmentAdDatabaseEntity>
	{
		public override RecruitmentAdDatabaseEntity Convert(RecruitmentAd model)
		{
			return new RecruitmentAdDatabaseEntity() {
				ID = model.ID,
				DaysLeft = model.DaysLeft
			};
		}

		public override RecruitmentAd Convert(RecruitmentAdDatabaseEntity entity)
		{
			return new RecruitmentAd() {
				ID = entity.ID,
				DaysLeft = entity.DaysLeft
			};
		}
	}
}
