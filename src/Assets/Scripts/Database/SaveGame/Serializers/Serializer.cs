/*
 * Generic base for the save-game serializers. The untyped base lets callers save any IModel, the
 * one-parameter layer loads a whole table as model and row pairs, and the two-parameter class
 * implements both on top of the pair of Convert methods each subclass provides.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public abstract class Serializer
	{
		public abstract IDatabaseEntity InsertOrReplace(IModel model, SQLiteConnection db);
	}

	public abstract class Serializer<TModel> : Serializer
	{
		public abstract Dictionary<TModel, IDatabaseEntity> DeserializeAll(SQLiteConnection db, bool loadOrCreate = false);
	}

	public abstract class Serializer<TModel, TDatabaseEntity> : Serializer<TModel> where TModel : IModel where TDatabaseEntity : IDatabaseEntity, new()
	{
		public abstract TModel Convert(TDatabaseEntity entity);
		public abstract TDatabaseEntity Convert(TModel model);

		/// <summary>
		/// Reads every row of TDatabaseEntity's table and returns a dictionary keyed by the
		/// converted model, with the raw row as the value. If anything throws and loadOrCreate is
		/// true, it creates the table and returns an empty dictionary. Otherwise the exception is
		/// rethrown. Any exception takes this path, including one thrown by Convert.
		/// </summary>
		public override Dictionary<TModel, IDatabaseEntity> DeserializeAll(SQLiteConnection db, bool loadOrCreate = false)
		{
			Func<TDatabaseEntity, TModel> selector = entity => Convert(entity);
			Func<TDatabaseEntity, IDatabaseEntity> convert = entity => entity;

			var unrefinedModels = db.Table<TDatabaseEntity>();

			Dictionary<TModel, IDatabaseEntity> models = null;
			try {
				// Enumerating the table query runs it here, inside the try, so a failed read is
				// caught below.
				models = unrefinedModels.ToDictionary(selector, convert);
			} catch (Exception) {
				if (loadOrCreate) {
					db.CreateTable<TDatabaseEntity>(CreateFlags.None);
					models = new Dictionary<TModel, IDatabaseEntity>();
				} else {
					throw;
				}
			}
			return models;
		}

		/// <summary>
		/// Converts the model, writes it with InsertOrReplace, then copies the entity's ID back
		/// onto the model so the model carries the row's ID after the write.
		/// </summary>
		public override IDatabaseEntity InsertOrReplace(IModel model, SQLiteConnection db)
		{
			TDatabaseEntity entity = Convert((TModel)model);
			db.InsertOrReplace(entity);
			model.ID = entity.ID;
			return entity;
		}
	}
}
