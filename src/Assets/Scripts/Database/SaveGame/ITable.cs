/*
 * Add takes a model and an optional entity, which is null when omitted.
 */
namespace Assets.Scripts.Database.SaveGame
{
	public interface ITable
	{
		void Add(IModel m, IDatabaseEntity entity = null);
	}
}
