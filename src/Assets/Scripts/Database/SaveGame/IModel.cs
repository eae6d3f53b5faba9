/*
 * The type that ITable.Add takes; implementers expose a settable nullable integer ID.
 */
namespace Assets.Scripts.Database.SaveGame
{
	public interface IModel
	{
		int? ID { get; set; }
	}
}
