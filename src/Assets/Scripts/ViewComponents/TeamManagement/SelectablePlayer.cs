/*
 * Player card that shows a MatchPlayer's portrait, first name and status. It toggles a selected
 * state when its button is clicked or when a drag starts from its linked Draggable. Selection
 * changes are reported through SelectionChanged and shown by a white portrait outline.
 */
using System;
using Assets.Scripts.Models.Match;
using Assets.Scripts.ViewComponents.Common;
using Assets.Scripts.ViewComponents.Draggables;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.TeamManagement
{
    [RequireComponent(typeof(Button))]
    public class SelectablePlayer : MonoBehaviour
    {
        [SerializeField]
        private Text nameText;
        [SerializeField]
        private PlayerPortraitView portrait;
        [SerializeField]
        private PlayerStatusController statusController;
        
        public MatchPlayer Player { get; private set; }

        public Action<SelectablePlayer, bool> SelectionChanged;

        public Draggable playerSlot;

        private Button button;
        
        public void SetPlayer(MatchPlayer player)
        {
            button = GetComponent<Button>();

            // Removing before adding keeps repeated SetPlayer calls from stacking click handlers;
            // the same pattern guards DragStart below.
            button.onClick.RemoveListener(ToggleSelected);
            button.onClick.AddListener(ToggleSelected);

            Player = player;

            portrait.Setup(player.Player.FaceData, player.Team.TeamColor, null, player.Player.OverallRating);
            nameText.text = player.Player.FirstName;
            
            statusController.UpdateStatus(player);

            if (playerSlot != null)
            {
                playerSlot.DragStart -= HandleDragStart;
                playerSlot.DragStart += HandleDragStart;
            }
        }

        private void HandleDragStart(Draggable draggable)
        {
            // Starting a drag flips the selection, so dragging a card that is already selected
            // deselects it.
            ToggleSelected();
        }

        public void Deactivate()
        {
            // button is assigned in SetPlayer, which must therefore have run first.
            button.enabled = false;
        }

        private bool isSelected;

        public void Select(bool value)
        {
            isSelected = value;
            if (SelectionChanged != null)
            {
                SelectionChanged(this, isSelected);
            }

            // Deselected cards return to the portrait's default outline colour.
            var color = value ? Color.white : portrait.DefaultOutlineColor;
            portrait.SetOutlineColour(color);
        }

        public void ToggleSelected()
        {
            isSelected = !isSelected;

            Select(isSelected);
        }
    }
}
