/*
 * Stores an upgrade's config key, which UpgradeConfig.Get looks up, together with the level
 * reached.
 */
using Assets.Scripts.Database.SaveGame;

namespace Assets.Scripts.Models
{
    public class Upgrade: IModel
    {
        public Upgrade()
        {
        }

        public int? ID { get; set; }
        public string UpgradeID { get; set; }
        public int Level { get; set; }
    }
}
