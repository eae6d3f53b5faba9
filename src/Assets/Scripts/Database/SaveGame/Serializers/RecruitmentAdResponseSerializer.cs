/*
 * Maps recruitment ad responses to rows and back. Saving turns the Player and Ad references into
 * IDs and writes null when either is missing. Loading copies the scalar fields but leaves Player
 * and Ad unset, so this class does not rebuild those links.
 */
using Assets.Scripts.Models;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class RecruitmentAdResponseSerializer : Serializer<RecruitmentAdResponse, RecruitmentAdResponseDatabaseEntity>
	{
		public override RecruitmentAdResponseDatabaseEntity Convert(RecruitmentAdResponse model)
		{
			return new RecruitmentAdResponseDatabaseEntity() {
				ID = model.ID,
				DaysLeft = model.DaysLeft,
				PlayerID = model.Player != null ? model.Player.ID : null,
				StartDate = model.StartDate,
				AdID = model.Ad != null ? model.Ad.ID : null,
				Cost = model.Cost,
				LowerOverallRating = model.LowerOverallRating,
				UpperOverallRating = model.UpperOverallRating,
				Scouted = model.Scouted
			};
		}

		/// <summary>
		/// PlayerID and AdID are not read anywhere in this method.
		/// </summary>
		public override RecruitmentAdResponse Convert(RecruitmentAdResponseDatabaseEntity entity)
		{
			return new RecruitmentAdResponse() {
				ID = entity.ID,
				DaysLeft = entity.DaysLeft,
				StartDate = entity.StartDate,
				Cost = entity.Cost,
				LowerOverallRating = entity.LowerOverallRating,
				UpperOverallRating = entity.UpperOverallRating,
				Scouted = entity.Scouted
			};
		}
	}
}
