/*
 * Requires implementers to expose a readable and writable nullable integer ID.
 */
namespace Assets.Scripts.Database.SaveGame
{
	public interface IDatabaseEntity
	{
		int? ID { get; set; }
	}
}
