/*
 * Holds scene references for the team management screen: the stat, instruction and action
 * sub-controllers, the player slot prefab and its parent, the confirm, view player, actions,
 * instructions, auto and cancel buttons, a substitutions-remaining label and the energy bar
 * elements.
 */
using Assets.Scripts.ViewComponents;
using Assets.Scripts.ViewComponents.TeamManagement;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views {
    public class TeamManagementView : BaseView {

        public StatViewController statViewController;
        public InstructionsViewController instructionsViewController;
        public ActionsContainerController actionsController;

        public Button confirmButton;
        public Text subsRemainingText;

        public PlayerSlot playerSlotPrefab;
        public Transform playerSlotParent;

        public Button viewPlayer;

        public Button actionsBtn;
        public Button instructionsButton;
        public Button autoButton;
        public Button cancel;

        public StatView energyBar;
        public GameObject totalEnergyBar;

    }
}
