/*
 * Converts players to rows and back. Saving flattens the Stats lookup into a base-value column and
 * an XP column per skill, turns the team link into TeamID, writes FaceData as text, and joins the
 * major and minor trait IDs with ToCSV. Loading does no mapping here and passes the whole row to a
 * Player constructor.
 */
using SQLite;
using System;
using System.Linq;
using Assets.Scripts.Helpers;
using Assets.Scripts.Database.SaveGame;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class PlayerSerializer : Serializer<Models.Player, PlayerDatabaseEntity>
	{
		public override Models.Player Convert(PlayerDatabaseEntity entity)
		{
			// The entity goes to Player's constructor as a whole; no field is copied in this
			// method.
			return new Models.Player(entity);
		}

		public override PlayerDatabaseEntity Convert(Models.Player model)
		{
			// Stats is indexed by the same six names (Shooting, Passing, Dribbling, Goalkeeping,
			// Tackling, Stamina), and each skill's column pair takes BaseValue and XP from the
			// same entry. The SuspensionDaysLeft column receives the model's SuspensionMatchesLeft
			// value.
			return new PlayerDatabaseEntity() {
				ID = model.ID,

				LastName = model.LastName,
				FirstName = model.FirstName,
				Nickname = model.Nickname,
				Occupation = model.Occupation,
				Age = model.Age,
				Shooting = model.Stats["Shooting"].BaseValue,
				Passing = model.Stats["Passing"].BaseValue,
				Dribbling = model.Stats["Dribbling"].BaseValue,
				Goalkeeping = model.Stats["Goalkeeping"].BaseValue,
				Tackling = model.Stats["Tackling"].BaseValue,
				Stamina = model.Stats["Stamina"].BaseValue,
				Banter = model.Banter,
				Energy = model.Energy,
				ShootingXP = model.Stats["Shooting"].XP,
				PassingXP = model.Stats["Passing"].XP,
				DribblingXP = model.Stats["Dribbling"].XP,
				GoalkeepingXP = model.Stats["Goalkeeping"].XP,
				TacklingXP = model.Stats["Tackling"].XP,
				StaminaXP = model.Stats["Stamina"].XP,
				TeamID = model.Team != null ? model.Team.ID : null,
				FaceData = model.FaceData.ToString(),
				MajorTraits = model.MajorTraits.Select(t => t.ID).ToCSV(),
				MinorTraits = model.MinorTraits.Select(t => t.ID).ToCSV(),
				SuspensionDaysLeft = model.SuspensionMatchesLeft
			};
		}
	}

	/// <summary>
	/// One row per player; each trained skill uses two columns, its base value and its XP.
	/// </summary>
	public class PlayerDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }

		public string LastName { get; set; }

		public string FirstName { get; set; }

		public string Nickname { get; set; }

		public string Occupation { get; set; }

		public int Age { get; set; }

		public int? TeamID { get; set; }

		public int Shooting { get; set; }

		public int ShootingXP { get; set; }

		public int Passing { get; set; }

		public int PassingXP { get; set; }

		public int Tackling { get; set; }

		public int TacklingXP { get; set; }

		public int Dribbling { get; set; }

		public int DribblingXP { get; set; }

		public int Goalkeeping { get; set; }

		public int GoalkeepingXP { get; set; }

		public int Stamina { get; set; }

		public int StaminaXP { get; set; }

		public int Banter { get; set; }

		/// <summary>
		/// Stored as a float, unlike the integer skill columns.
		/// </summary>
		public float Energy { get; set; }
		
		/// <summary>
		/// Text produced by calling ToString on the model's FaceData.
		/// </summary>
		public string FaceData { get; set; }

		/// <summary>
		/// Major trait IDs joined into one string by ToCSV; MinorTraits below is built the same
		/// way.
		/// </summary>
		public string MajorTraits { get; set; }

		public string MinorTraits { get; set; }

		public int SuspensionDaysLeft { get; set; }
	}
}
