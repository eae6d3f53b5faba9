/*
 * Runs the lineup editor for a MatchTeam. The constructor wires the buttons, sets WillAccept as
 * the drop filter on every PlayerPosition and has ValidateSelection run after each add or remove.
 * Refresh then builds one slot per team player and attaches the players the team already lists at
 * each position. Selecting a player fills the stat, instruction and action panels. Confirm writes
 * positions and instructions back to the team and takes off on-field players still found under a
 * slot. Confirm and cancel both raise OnComplete and then the static OnTeamManagementViewClosed
 * before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.ViewComponents.Draggables;
using Assets.Scripts.ViewComponents.TeamManagement;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Suggesters;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class TeamManagementViewController : BaseViewController<TeamManagementView>
    {
        /// <summary>
        /// Views found inside the instantiated player slots, added in team.AllPlayers order;
        /// Refresh pairs them with players by that index.
        /// </summary>
        private List<SelectablePlayer> selectablePlayers;

        /// <summary>
        /// Every PlayerPosition under the view, gathered once in the constructor; WillAccept and
        /// ValidateSelection read the placed lineup from their PlayersAttached lists.
        /// </summary>
        private PlayerPosition[] playerPositions;
        private List<PlayerSlot> playerSlots;
        private DragHandler dragHandler;

        public event Action<MatchTeam> OnComplete;

        /// <summary>
        /// This event is used when a mover wants to close this view.
        /// An event should be fired in this situation to tell teamlinesupview to close
        /// </summary>
        public static event Action<MatchTeam> OnTeamManagementViewClosed;

        /// <summary>
        /// Keyed by each PlayerPosition's own Position value; ToDictionary throws if two child
        /// positions share a Position.
        /// </summary>
        private Dictionary<Position, PlayerPosition> playerPositionsByPosition;
        /// <summary>
        /// Lets Refresh find the selectable view for each player that team.PlayersByPosition lists
        /// at a position.
        /// </summary>
        private Dictionary<MatchPlayer, SelectablePlayer> selectablePlayersByPlayers;
        private MatchTeam team;
        
        /// <summary>
        /// Lineup size. Refresh resets it to 5 and lowers it by one per red-carded player, so one
        /// red card leaves 4.
        /// </summary>
        private int numberOfPlayersAllowed;

        /// <summary>
        /// Set by HandleSelectionChanged and read by HandleViewPlayerClicked and
        /// HandlePlayerActionCompleted.
        /// </summary>
        private SelectablePlayer currentSelectedMatchPlayer;



        /// <summary>
        /// displayCancel only controls whether the cancel button is visible. The per-player buttons
        /// and the energy bar start disabled until a player is selected.
        /// </summary>
        public TeamManagementViewController(MatchTeam matchTeam, bool displayCancel = false)
        {

            View.viewPlayer.onClick.AddListener(HandleViewPlayerClicked);
            View.actionsController.OnActionCompleted += HandlePlayerActionCompleted;
            View.cancel.onClick.AddListener(HandleCancelPressed);

            View.cancel.gameObject.SetActive(displayCancel);

            numberOfPlayersAllowed = 5;
            team = matchTeam;

            dragHandler = View.GetComponent<DragHandler>();

            selectablePlayers = new List<SelectablePlayer>();
            playerSlots = new List<PlayerSlot>();
           
            playerPositions = View.GetComponentsInChildren<PlayerPosition>();
            
            playerPositionsByPosition = playerPositions.ToDictionary(p => p.Position);
            selectablePlayersByPlayers = new Dictionary<MatchPlayer, SelectablePlayer>();
            
            // Each position is initialised before Refresh clears and fills it, and it revalidates
            // the lineup after any player is added or removed.
            foreach (var playerPosition in playerPositionsByPosition.Values)
            {
                playerPosition.Init();
                playerPosition.WillAccept = WillAccept;
                playerPosition.OnPlayerAdded += ValidateSelection;
                playerPosition.OnPlayerRemoved += ValidateSelection;
            }

            Refresh();

            View.confirmButton.onClick.AddListener(HandleConfirmClicked);
            // Sets the confirm button's starting state for the lineup Refresh just loaded.
            ValidateSelection();

            View.actionsBtn.interactable = false; 
            View.instructionsButton.interactable = false;
            View.viewPlayer.interactable = false;
            View.totalEnergyBar.gameObject.SetActive(false);

            View.autoButton.onClick.AddListener(HandleAutoSelectPressed);
        }

        protected override string ViewResourcePath
        {
            get { return "TeamManagementView"; }
        }

        /// <summary>
        /// Raises the same events as confirm but writes nothing from this view back to the team.
        /// Changes already made by auto-select stay in the team.
        /// </summary>
        private void HandleCancelPressed()
        {
            if (OnComplete != null)
            {
                OnComplete(team);
            }
            if (OnTeamManagementViewClosed != null)
            {
                OnTeamManagementViewClosed(team);
            }
            Close();
        }

        /// <summary>
        /// Rebuilds the whole view from the team's current data: clears positions, destroys old
        /// slots, creates fresh ones and reattaches placed players. positionInstanly is passed
        /// through to PositionPlayers.
        /// </summary>
        private void Refresh(bool positionInstanly = true)
        {

            foreach (var position in playerPositionsByPosition.Values)
            {
                position.Clear();
            }

            selectablePlayers.Clear();

            foreach (var playerSlot in playerSlots)
            {
                UnityEngine.Object.Destroy(playerSlot.gameObject);
            }

            playerSlots.Clear();

            // Reset before recounting red cards so that repeated refreshes do not keep lowering
            // the limit.
            numberOfPlayersAllowed = 5;

            foreach (var kp in team.AllPlayers)
            {
                var playerSlot = UnityEngine.Object.Instantiate(View.playerSlotPrefab);
                playerSlot.transform.SetParent(View.playerSlotParent, false);
                playerSlots.Add(playerSlot);

                SelectablePlayer selectablePlayerView =
                    playerSlot.GetComponentInChildren<SelectablePlayer>();

                if (selectablePlayerView != null)
                {
                    selectablePlayers.Add(selectablePlayerView);

                    if (kp.Value.HasRedCard)
                    {
                        numberOfPlayersAllowed--;
                    }

                    // Ineligible players stay listed but are dimmed to half opacity.
                    if (kp.Value.IsEligible() == false)
                    {
                        playerSlot.GetComponentInChildren<CanvasGroup>().alpha = 0.5f;
                    }
                    
                    // The old slots are destroyed above, so this subscribes the new view instances
                    // rather than adding a second handler.
                    selectablePlayerView.SelectionChanged += HandleSelectionChanged;
                }
                
            }

            int index = 0;

            // Enumerates the same AllPlayers collection as the loop above, so index n is the slot
            // created for the nth player. This relies on every slot prefab containing a
            // SelectablePlayer.
            foreach (var p in team.AllPlayers.Values)
            {
                int selectablePlayerIndex = index++;
                selectablePlayers[selectablePlayerIndex].SetPlayer(p);
                selectablePlayersByPlayers[p] = selectablePlayers[selectablePlayerIndex];
            }

            foreach (var position in playerPositionsByPosition.Keys)
            {
                var playerPosition = playerPositionsByPosition[position];
                var teamPlayers = team.PlayersByPosition[position];
                int c = 0;

                // c numbers the players within one position in the order the team lists them. Each
                // player is reparented out of its slot and under the position's transform.
                foreach (var mp in teamPlayers)
                {
                    var selectableMP = selectablePlayersByPlayers[mp];
                    var selectableMPDraggable = selectableMP.GetComponent<Draggable>();

                    // Only players attached here get these handlers, so dragging any of them
                    // disables auto-select until it is dropped.
                    selectableMPDraggable.DragStart += (Draggable dragObj) =>
                    {
                        View.autoButton.interactable = false;
                    };

                    selectableMPDraggable.DragEnd += (Draggable dragObj) =>
                    {
                        View.autoButton.interactable = true;
                    };

                    playerPosition.AddPlayer(selectableMPDraggable, c++);

                    selectableMP.transform.SetParent(playerPosition.transform, false);
                    

                }

                playerPosition.PositionPlayers(positionInstanly);
            }
        }

        /// <summary>
        /// Benches every player and builds a FormationSuggestion, whose object is not kept. Refresh
        /// then rebuilds the view from whatever lineup the team now holds, after which the drag
        /// handler is reset and the confirm state is rechecked.
        /// </summary>
        private void HandleAutoSelectPressed()
        {
            team.SubAllPlayers();
            new FormationSuggestion(team, FormationStyle.Balanced);
            Refresh(positionInstanly: false);
            dragHandler.Clear();
            dragHandler.Refresh();
            ValidateSelection(); 
            View.instructionsButton.interactable = false;
        }

        /// <summary>
        /// Drop filter for every position. It refuses ineligible players and refuses any drop once
        /// the placed count equals numberOfPlayersAllowed; with one red card, a fifth player is
        /// refused once four are placed.
        /// </summary>
        private bool WillAccept(SelectablePlayer selectablePlayer)
        {
            if (selectablePlayer.Player.IsEligible() == false)
            {
                return false;
            }

            List<Draggable> draggedPlayerComponents
                = playerPositions
                .SelectMany(d => d.PlayersAttached)
                .ToList();

            List<MatchPlayer> placedMatchPlayers
                = draggedPlayerComponents
                .Select(d => d.GetComponent<SelectablePlayer>().Player)
                .ToList();

            bool exceedsAllowed = placedMatchPlayers.Count == numberOfPlayersAllowed;

            if (exceedsAllowed)
            {
                return false;
            }

            // Side effect of an accepted drop: instructions become available unless this player's
            // slot is already attached to the goalkeeper position.
            KeyValuePair<Position, PlayerPosition> goalkeeperPositionView = playerPositionsByPosition
                .FirstOrDefault(x => x.Value.Position == Position.Goalkeeper);

            View.instructionsButton.interactable
                = goalkeeperPositionView.Value.PlayersAttached.Contains(selectablePlayer.playerSlot) == false;

            return true;
        }

        /// <summary>
        /// Enables confirm only when exactly maxPlayers are placed, exactly one player is at a
        /// goalkeeper position and every placed player is eligible. The parameter is optional
        /// because the constructor and auto-select call it without a player.
        /// </summary>
        private void ValidateSelection(SelectablePlayer selectablePlayer = null)
        {
            bool isValid = true;

            List<Draggable> draggedPlayerComponents
                = playerPositions
                    .SelectMany(d => d.PlayersAttached)
                    .ToList();

            List<MatchPlayer> placedMatchPlayers
                = draggedPlayerComponents
                    .Select(d => d.GetComponent<SelectablePlayer>().Player)
                    .ToList();
            
            // Caps the limit at the number of eligible players: with 5 allowed and 3 eligible, the
            // surplus is -2 and maxPlayers is 3; with 7 eligible, the surplus is 2 and maxPlayers
            // stays 5.
            int eligibleSurplus = team.AllPlayers.Values.Where(x => x.IsEligible()).Count() - numberOfPlayersAllowed;
            int maxPlayers = eligibleSurplus < 0 ? numberOfPlayersAllowed + eligibleSurplus : numberOfPlayersAllowed;

            bool isFull = placedMatchPlayers.Count == maxPlayers;

            if(selectablePlayer != null)
            {
                
                KeyValuePair<Position, PlayerPosition> goalkeeperPositionView = playerPositionsByPosition
                    .FirstOrDefault(x => x.Value.Position == Position.Goalkeeper);
                
                 View.instructionsButton.interactable
                    = goalkeeperPositionView.Value.PlayersAttached.Contains(selectablePlayer.playerSlot) == false;
                
            }


            isValid = isValid && isFull;

            // Passes only if some position of type Goalkeeper holds exactly one player.
            bool hasGoalkeeper = playerPositions.Any(p => p.Position == Position.Goalkeeper && p.PlayersAttached.Count == 1);

            isValid = isValid && hasGoalkeeper;

            foreach (var matchPlayer in placedMatchPlayers)
            {
                isValid = isValid && matchPlayer.IsEligible();
            }

            View.confirmButton.interactable = isValid;
        }

        /// <summary>
        /// After a player action, sets the same player again so its view redraws. The slot returns
        /// to full opacity if the player is now eligible, and the energy bar is updated.
        /// </summary>
        private void HandlePlayerActionCompleted()
        {
            currentSelectedMatchPlayer.SetPlayer(currentSelectedMatchPlayer.Player);

            PlayerSlot playerSlot 
                = playerSlots.FirstOrDefault(x => x.GetComponentInChildren<SelectablePlayer>() == currentSelectedMatchPlayer);

            if (playerSlot != null && currentSelectedMatchPlayer.Player.IsEligible())
            {
                playerSlot.GetComponentInChildren<CanvasGroup>().alpha = 1;
            }
            View.energyBar.ApplyStatValue(currentSelectedMatchPlayer.Player.Player.Energy);
        }

        /// <summary>
        /// Enforces a single selection. The other players are deselected first, so the panels and
        /// buttons set below end in the state for the newly chosen player.
        /// </summary>
        private void HandleSelectionChanged(SelectablePlayer selectablePlayer, bool value)
        {
            if (value)
            {
                foreach (var otherPlayer in selectablePlayers)
                {
                    if (selectablePlayer != otherPlayer)
                    {
                        otherPlayer.Select(false);
                    }
                }

                View.actionsBtn.interactable = true;

                KeyValuePair<Position, PlayerPosition> goalkeeperPositionView = playerPositionsByPosition
                    .FirstOrDefault(x => x.Value.Position == Position.Goalkeeper);

                View.instructionsButton.interactable
                    = goalkeeperPositionView.Value.PlayersAttached.Contains(selectablePlayer.playerSlot) == false;
                
                View.viewPlayer.interactable = true;

                View.statViewController.SetPlayer(selectablePlayer.Player.Player);
                View.instructionsViewController.SetPlayer(selectablePlayer.Player);
                View.actionsController.SetPlayer(selectablePlayer.Player);

                currentSelectedMatchPlayer = selectablePlayer;
                
                View.energyBar.ApplyStatValue(selectablePlayer.Player.Player.Energy);

                View.statViewController.gameObject.SetActive(true);
                View.totalEnergyBar.gameObject.SetActive(true);
            }
            else
            {
                // Deselection disables the player buttons and hides the panels, but
                // currentSelectedMatchPlayer keeps the last selection.
                View.actionsBtn.interactable = false; 
                View.instructionsButton.interactable = false;
                View.viewPlayer.interactable = false;
                View.totalEnergyBar.gameObject.SetActive(false);
                View.statViewController.gameObject.SetActive(false);
            }
        }

        private void HandleViewPlayerClicked()
        {
            if (currentSelectedMatchPlayer != null)
            {
               new PlayerCardViewController(currentSelectedMatchPlayer.Player.Player, false);
            }
        }

        /// <summary>
        /// Applies the edited lineup in three passes: positions and substitutions-on, then
        /// instructions, then substitutions-off. Finally it logs the changes and raises both
        /// events.
        /// </summary>
        private void HandleConfirmClicked()
        {
            team.PrintMatchTeam();

            // Copied before any changes so the instructions pass covers every team player.
            var allMatchPlayers = new List<MatchPlayer>(team.AllPlayers.Values);
            var subbedOnPlayers = new List<MatchPlayer>();
            var subbedOffPlayers = new List<MatchPlayer>();

            foreach (var p in playerPositions)
            {
                foreach (var mp in p.PlayersAttached)
                {
                    var selectablePlayer = mp.GetComponent<SelectablePlayer>();
                    var matchPlayer = selectablePlayer.Player;
                    // Placed players not yet on the field are recorded as coming on, before
                    // SetPosition assigns their position.
                    if (matchPlayer.IsOnField == false)
                    {
                        subbedOnPlayers.Add(matchPlayer);
                    }
                    team.SetPosition(matchPlayer, p.Position);
                }
            }

            foreach (var p in allMatchPlayers)
            {
                if (View.instructionsViewController.AppliedInstructions.ContainsKey(p))
                {
                    p.ActiveInstructions.Clear();
                    // Reads the position just assigned above, so a player moved into goal has
                    // instructions cleared and none added.
                    if (p.Position != Position.Goalkeeper) // Goalkeepers cant have instructions
                    {
                        p.ActiveInstructions.AddRange(View.instructionsViewController.AppliedInstructions[p]);
                    }
                }
            }

            // Refresh reparented each placed player out of its slot, so this search reaches
            // players still under a slot. Any of them marked on the field is taken off.
            foreach (var psView in playerSlots)
            {
                var selectablePlayer = psView.GetComponentInChildren<SelectablePlayer>();
                if (selectablePlayer != null)
                {
                    var p = selectablePlayer.Player;
                    if (p.IsOnField)
                    {
                        subbedOffPlayers.Add(p);
                        team.TakeOffPlayer(p);
                    }
                }
            }

            Debug.Log("#####################################################");
            Debug.Log("SUBSTITUTIONS: ON");
            foreach (var p in subbedOnPlayers)
            {
                Debug.Log(p.Player.FirstName);
            }
            Debug.Log("SUBSTITUTIONS: OFF");
            foreach (var p in subbedOffPlayers)
            {
                Debug.Log(p.Player.FirstName);
            }

            team.PrintMatchTeam();
            if (OnComplete != null)
            {
                OnComplete(team);
            }

            if (OnTeamManagementViewClosed != null)
            {
                OnTeamManagementViewClosed(team);
            }

            Close();
        }
    }
}
