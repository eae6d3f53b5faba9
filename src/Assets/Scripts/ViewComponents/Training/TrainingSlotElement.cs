/*
 * Draws one training slot. If a player is assigned, it shows their progress in the slot's stat.
 * Otherwise it shows an "add" or "locked" prompt. A slot is locked while the coach upgrade level
 * is below CoachSlotUnlockLevels[SlotIndex]. Clicking an empty, unlocked slot opens a player
 * picker, and the confirmed player is stored on the shared TrainingSlot model. The remove button
 * clears it again. Setup must be called before either button is used, because both handlers work
 * on the models it stores.
 */
using System.Linq;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Training;
using Assets.Scripts.ViewComponents.Common;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.Training
{
    public class TrainingSlotElement : MonoBehaviour
    {
        [SerializeField]
        private Button slotButton;

        [SerializeField]
        private Button removeButton;

        [SerializeField]
        private Text label;

        [SerializeField]
        private Text progressCurrentLevel;

        [SerializeField]
        private Text progressNextLevel;

        [SerializeField]
        private Image progressBar;

        [SerializeField]
        private IconController icons;

        [SerializeField]
        private PlayerPortraitView portrait;

        private TrainingSlot trainingSlotModel;
        private Models.Upgrade upgradeModel;

        private SaveGameData save = GenericSingleton<SaveGameData>.Instance;

        public void Setup(TrainingSlot trainingSlot, Models.Upgrade upgrade)
        {
            trainingSlotModel = trainingSlot;
            upgradeModel = upgrade;
            // The listener is removed before it is added, so calling Setup again on the same slot
            // does not stack click handlers on slotButton.
            slotButton.onClick.RemoveListener(HandleSlotClicked);
            slotButton.onClick.AddListener(HandleSlotClicked);
            removeButton.onClick.AddListener(HandleRemoveButtonClicked);
            Refresh();
        }

        private void Refresh()
        {
            var player = trainingSlotModel.Player;
            // For example, if the unlock level for this slot index is 3 and the coach is level 2,
            // the slot is locked and shows "Unlocked at lvl 3".
            var requiredLevelForUnlock = Config.UpgradeConfig.CoachSlotUnlockLevels[trainingSlotModel.SlotIndex];
            var isSlotLocked = upgradeModel.Level < requiredLevelForUnlock;

            icons.gameObject.SetActive(player == null);
            icons.Clear();
            portrait.gameObject.SetActive(player != null);
            removeButton.gameObject.SetActive(player != null);
            // Only empty, unlocked slots take clicks. An occupied slot is emptied through the
            // remove button instead.
            slotButton.interactable = player == null && !isSlotLocked;
            progressCurrentLevel.gameObject.SetActive(player != null);
            progressNextLevel.gameObject.SetActive(player != null);
            progressBar.gameObject.SetActive(player != null);
            label.gameObject.SetActive(player == null);

            if (player != null)
            {
                var stat = player.Stats[trainingSlotModel.Stat];
                var currentStatLevel = stat.GetCurrentValue();
                progressCurrentLevel.text = "" + currentStatLevel;
                // The next-level label is simply the current value plus one. The bar's fillAmount
                // uses the stat's own progress fraction.
                progressNextLevel.text = "" + (currentStatLevel + 1);
                progressBar.fillAmount = stat.GetProgressToNextLevel();
                portrait.Setup(player);
            }
            else
            {
                icons.Activate(isSlotLocked ? "locked" : "add");
                label.text = isSlotLocked ? "Unlocked at lvl " + requiredLevelForUnlock : "Add Player";
            }
        }

        private void HandleRemoveButtonClicked()
        {
            // This clears the assignment on the shared model, then redraws the slot as empty.
            trainingSlotModel.Player = null;
            Refresh();
        }

        private void HandleSlotClicked()
        {
            var team = save.User.Team;
            // Players are collected from every training slot, across all stats, and passed to the
            // picker as already selected. Empty slots add null entries to this list.
            var selectedPlayers =
                save.TrainingSlots.AllModels.Select(s => s.Player).ToList();
            var playerSelector = new PlayerPoolViewController(team, 1, 1, selectedPlayers);
            playerSelector.OnConfirmed += players =>
            {
                // Only the first confirmed player is used. The slot redraws before the picker
                // closes.
                trainingSlotModel.Player = players[0];
                Refresh();
                playerSelector.Close();
            };
        }
    }
}
