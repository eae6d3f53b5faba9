/*
 * Shows one coach's training panel. Refresh reads the coach's upgrade level from the save data and
 * shows the locked panel at level 0 or the unlocked panel otherwise. It then hands each slot view
 * the coach upgrade and the training slot, for that coach's stat, whose SlotIndex equals the
 * view's position in the array. SetUp must run first because Refresh reads the stored upgradeId.
 * After the shop opened by the unlock button closes, OnRefreshTriggered is raised so the owner can
 * redraw.
 */
using System;
using System.Linq;
using Assets.Scripts.Config;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Training;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.Training
{
    public class TrainingElement : MonoBehaviour
    {
        public event Action OnRefreshTriggered;

        [SerializeField]
        private Text title;

        [SerializeField]
        private GameObject locked;

        [SerializeField]
        private GameObject unlocked;

        [SerializeField]
        private Button unlockButton;

        [SerializeField]
        private Text unlockText;

        [SerializeField]
        private TrainingSlotElement[] slots;

        private PopupViewController popup;
        private int coachLevel;
        private string upgradeId;

        public void SetUp(string upgradeId)
        {
            this.upgradeId = upgradeId;
            Refresh();
            unlockButton.onClick.AddListener(HandleUnlockClicked);
        }

        public void Refresh()
        {
            // CoachToStats maps this coach's upgrade id to the stat it trains, and only training
            // slots for that stat are shown here.
            var coachType = UpgradeConfig.CoachToStats[upgradeId];
            var saveGameData = GenericSingleton<SaveGameData>.Instance;
            var coachUpgradeModel = saveGameData.Upgrades.AllModels.FirstOrDefault(u => u.UpgradeID == upgradeId);
            var coachUpgradeConfig = UpgradeConfig.Get(upgradeId);

            // A level of 0 means the coach has not been bought yet. That value drives the locked
            // and unlocked panels and the "(lvl N)" title.
            coachLevel = coachUpgradeModel.Level;

            var trainingSlotModels = saveGameData.TrainingSlots.AllModels.Where(ts => ts.Stat == coachType);
            title.text = coachUpgradeConfig.Name.ToUpper() + " (lvl " + coachLevel + ")";
            locked.SetActive(coachLevel == 0);
            unlocked.SetActive(coachLevel != 0);

            // Slot views are matched to models by index. For example, with three slot views, view
            // 0 gets the model with SlotIndex 0, view 1 the one with SlotIndex 1, and so on.
            for (var i = 0; i < slots.Length; i++)
            {
                var trainingSlotModel = trainingSlotModels.FirstOrDefault(sm => sm.SlotIndex == i);
                slots[i].Setup(trainingSlotModel, coachUpgradeModel);
            }
        }

        private void HandleUnlockClicked()
        {
            // The shop opens straight on the upgrades tab. The refresh event fires only once the
            // shop closes, since a purchase there may change the coach level.
            new ShopViewController(ShopViewController.Destination.Upgrades).OnClose += () =>
            {
                OnRefreshTriggered.Invoke();
            };
        }

        private void HandlePopupClose()
        {
            OnRefreshTriggered.Invoke();
        }
    }
}
