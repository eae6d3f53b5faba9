/*
 * Holds the in-memory save state for one model type: a list of all models, a lookup by ID, the
 * database row paired with each model, and the rows queued for deletion. Add gives a new model a
 * free ID and records it in those collections. Delete removes a model from them and moves its row
 * into ToDelete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Database.SaveGame.Serializers;

namespace Assets.Scripts.Database.SaveGame
{
	public class Table<TModel> : ITable
		where TModel : IModel
	{
		private readonly Dictionary<int, TModel> keyedModels;

		public Table()
		{
			this.keyedModels = new Dictionary<int, TModel>();
			this.AllModels = new List<TModel>();
			this.DatabaseEntities = new Dictionary<TModel, IDatabaseEntity>();
			this.ToDelete = new List<IDatabaseEntity>();
		}

		public List<TModel> AllModels { get; private set; }

		public List<IDatabaseEntity> ToDelete { get; private set; }

		public Dictionary<TModel, IDatabaseEntity> DatabaseEntities { get; private set; }

		public void Add(IModel m, IDatabaseEntity entity = null)
		{
			TModel model = (TModel)m;

			if (!AllModels.Contains(model)) {
				this.AllModels.Add(model);
			}

			// A new model's ID starts at the current row count and is stepped up until no tracked
			// model has it. For example, with IDs 0, 1 and 3 the count is 3, which is taken, so
			// the new model gets 4.
			if (!model.ID.HasValue) {
				// Get the new index
				model.ID = DatabaseEntities.Count();
				KeyValuePair<TModel, IDatabaseEntity> taken = DatabaseEntities.FirstOrDefault(x => x.Key.ID == model.ID);
				while (taken.Key != null) {
					model.ID++;
					taken = DatabaseEntities.FirstOrDefault(x => x.Key.ID == model.ID);
				}
			}

			// If an ID is already in keyedModels, the existing entry is kept, so a different model
			// with that ID is not indexed.
			if (!this.keyedModels.ContainsKey(model.ID.Value)) {
				this.keyedModels.Add(model.ID.Value, model);
			}
			
			// This runs on every call, so calling Add again without an entity sets the model's row
			// to null.
			DatabaseEntities[model] = entity;
		}

		public void Delete(IModel model)
		{
			TModel m = (TModel)model;

			if (this.AllModels.Contains(m)) {
				this.AllModels.Remove(m);
			}
			
			if (DatabaseEntities.ContainsKey(m)) {
				// The row is queued for deletion even when it is null.
				ToDelete.Add(DatabaseEntities[m]);
				DatabaseEntities.Remove(m);
			}

			if (m.ID != null && this.keyedModels.ContainsKey(m.ID.Value)) {
				this.keyedModels.Remove(m.ID.Value);
			}
		}

		public void Delete(IEnumerable<TModel> models)
		{
			foreach (TModel model in models) {
				Delete(model);
			}
		}

		public void DeleteAll() {
			// ToList takes a copy because Delete removes items from AllModels during the loop.
			foreach (TModel model in AllModels.ToList()) {
				Delete(model);
			}
		}

		public TModel	this[int id] {
			get {
				// An unknown ID returns default(TModel), which is null for classes, instead of
				// throwing.
				return keyedModels.ContainsKey(id) ? keyedModels[id] : default(TModel);
			}
			set {
				// The setter changes only the ID lookup, not AllModels or DatabaseEntities.
				keyedModels[id] = value;
			}
		}
	}
}
