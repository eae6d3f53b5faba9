/*
 * Gives the assigned player XP in one stat each time HandleDayEnded runs. The amount is the
 * upgrade's configured benefit at its current level. A slot without a player does nothing.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Database.SaveGame;

namespace Assets.Scripts.Models.Training
{
    public class TrainingSlot: IModel
    {
        public int? ID { get; set; }

        public Player Player { get; set; }

        public Upgrade Upgrade { get; set; }

        public string Stat { get; set; }

        public int SlotIndex { get; set; }

        public void HandleDayEnded()
        {
            if(Player != null)
            {                              
                int xpAmount = UpgradeConfig.Get(Upgrade.UpgradeID).GetBenefitForLevel(Upgrade.Level);
                Player.Stats[Stat].AddXP(xpAmount);
            }
        }
    }
}
