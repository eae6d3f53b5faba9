/*
 * Drop zone for a pitch position that holds up to maxPlayers draggable players, plugged into the
 * drag framework through its validator, swap and feedback interfaces. The enter, leave and drop
 * callbacks fade feedback images, create or remove a half-transparent clone as an insertion
 * preview, and add the dropped player at the previewed index, while Update tracks which gap the
 * dragged item is over. Attached players are laid out from preset layouts chosen by occupant
 * count, and listeners learn of additions and removals through OnPlayerAdded and OnPlayerRemoved.
 * Init must run before any other call, since it creates PlayersAttached.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Models.Match;
using Assets.Scripts.ViewComponents.Common;
using Assets.Scripts.ViewComponents.Draggables;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.TeamManagement
{
    public class PlayerPosition : MonoBehaviour, IDragTargetValidator, IDragTargetSwapEvaluator, IDraggableEnteredDragTargetFeedbackProvider, IDraggableLeftDragTargetFeedbackProvider, IDraggableDroppedOnDragTargetFeedbackProvider, IRevertFeedbackHandler
    {
        [SerializeField]
        private Image invalid;
        [SerializeField]
        private Image valid;

        [SerializeField]
        private int maxPlayers;

        /// <summary>
        /// Indexed by occupant count minus one. Entry k needs at least k + 1 position transforms,
        /// for every count up to maxPlayers.
        /// </summary>
        [SerializeField]
        private PlayerPositions[] playerPositions;

        [SerializeField]
        private Position position;
        public Position Position
        {
            get { return position; }
        }

        public List<Draggable> PlayersAttached { get; private set; }

        /// <summary>
        /// Optional extra filter applied only when there is room. When it is null, capacity alone
        /// decides.
        /// </summary>
        public Func<SelectablePlayer, bool> WillAccept { get; set; }

        public event Action<SelectablePlayer> OnPlayerAdded;
        public event Action<SelectablePlayer> OnPlayerRemoved;

        private Draggable dropCandidate;
        private GameObject dummyDropCandidateObject;
        /// <summary>
        /// Slot the preview clone occupies, or -1 when there is none.
        /// </summary>
        private int dropCandidateIndex = -1;

        public void Init()
        {
            // Both feedback images start fully transparent, so they fade in from zero. Color is a
            // struct and must be copied and reassigned.
            var invalidColor = invalid.color;
            invalidColor.a = 0;
            invalid.color = invalidColor;

            var validColor = valid.color;
            validColor.a = 0;
            valid.color = validColor;

            PlayersAttached = new List<Draggable>();
        }

        public void Clear()
        {
            // A copy is iterated because RemovePlayer edits PlayersAttached. Each removal raises
            // OnPlayerRemoved before the object is destroyed.
            var players = PlayersAttached.ToArray();

            foreach (var player in players)
            {
                RemovePlayer(player);
                Destroy(player.gameObject);
            }
        }

        public bool CanAccept(DragTarget target, Draggable draggable)
        {
            // The position is full at maxPlayers attached, so with maxPlayers 0 nothing is ever
            // accepted.
            var capacityForPlayer = maxPlayers > PlayersAttached.Count;

            if (capacityForPlayer && WillAccept != null)
            {
                return WillAccept(draggable.GetComponent<SelectablePlayer>());
            }

            return capacityForPlayer;
        }

        #region IDragTargetSwapEvaluator Implementation
        public bool WillSwap(DragTarget target, Draggable draggable)
        {
            // Never swaps: a full position refuses instead of exchanging players.
            return false;
        }

        public Draggable GetSwapCandidate(DragTarget target, Draggable draggable)
        {
            return null;
        }
        #endregion


        #region IDraggableEnteredDragTargetFeedbackProvider Implementation
        public void OnDraggableEnteredDragTarget(DragTarget target, Draggable draggable, bool willAccept)
        {
            if (willAccept)
            {
                Lerper.LerpAlpha(valid, 0.5f);

                // Only the first enter creates a clone; CreateDropCandidate ignores repeats while
                // one exists.
                CreateDropCandidate(draggable);

                PositionPlayers();
            }
            else
            {
                Lerper.LerpAlpha(invalid, 0.5f);
            }
        }
        #endregion

        #region IDraggableLeftDragTargetFeedbackProvider Implementation
        public void OnDraggableLeftDragTarget(DragTarget target, Draggable draggable, bool willAccept)
        {
            Lerper.LerpAlpha(valid, 0);
            Lerper.LerpAlpha(invalid, 0);

            RemoveDropCandidate();

            PositionPlayers();
        }
        #endregion

        #region IDraggableDroppedOnDragTargetFeedbackProvider Implementation
        public void OnDraggableDroppedOnDragTarget(Draggable draggable, DragTarget dragTarget, bool accepted)
        {
            Lerper.LerpAlpha(valid, 0);
            Lerper.LerpAlpha(invalid, 0);

            if (accepted)
            {
                // The player is added at the preview index before RemoveDropCandidate resets it to
                // -1. PositionPlayers then animates everyone, the new player included, to the
                // layout for the new count.
                AddPlayer(draggable, dropCandidateIndex);
                RemoveDropCandidate();

                PositionPlayers();
            }
        }
        #endregion

        public void OnRevert(DragTarget dragTarget, Draggable draggable)
        {
            // A reverted player goes back at the end of the line rather than to its old slot.
            AddPlayer(draggable, PlayersAttached.Count);

            PositionPlayers();
        }

        public void AddPlayer(Draggable player, int index)
        {
            try
            {
                // Insert throws for an index outside 0..Count, such as -1 when no preview index
                // exists, and the player is then appended instead.
                PlayersAttached.Insert(index, player);
            }
            catch
            {
                PlayersAttached.Add(player);
            }
            // Picking the player up again detaches it through HandlePlayerPickedUp.
            player.DragStart += HandlePlayerPickedUp;

            var selectablePlayer = player.GetComponent<SelectablePlayer>();

            // OnPlayerAdded receives the SelectablePlayer component, which is null if the object
            // has none.
            if (OnPlayerAdded != null)
            {
                OnPlayerAdded(selectablePlayer);
            }
        }

        public void RemovePlayer(Draggable player)
        {
            PlayersAttached.Remove(player);

            var selectablePlayer = player.GetComponent<SelectablePlayer>();

            if (OnPlayerRemoved != null)
            {
                OnPlayerRemoved(selectablePlayer);
            }
        }

        private void HandlePlayerPickedUp(Draggable player)
        {
            // Unsubscribing here lets a later AddPlayer subscribe once without doubling the
            // handler.
            player.DragStart -= HandlePlayerPickedUp;
            
            RemovePlayer(player);

            PositionPlayers();
        }

        private void CreateDropCandidate(Draggable draggable)
        {
            if (dummyDropCandidateObject == null)
            {
                dropCandidate = draggable;
                // The clone is parented beside the dragged item, shown at half alpha through its
                // CanvasGroup, and has its scale reset to one. The dragged object must carry a
                // CanvasGroup, or setting the alpha throws.
                dummyDropCandidateObject = Instantiate(dropCandidate.gameObject);

                dummyDropCandidateObject.transform.SetParent(dropCandidate.transform.parent, false);

                var group = dummyDropCandidateObject.GetComponent<CanvasGroup>();
                group.alpha = 0.5f;
                dummyDropCandidateObject.transform.localScale = Vector3.one;
                dropCandidateIndex = GetIndexOfDropCandidate();
            }
        }

        private void RemoveDropCandidate()
        {
            dropCandidate = null;
            if (dummyDropCandidateObject != null)
            {
                Destroy(dummyDropCandidateObject);
            }
            dummyDropCandidateObject = null;
            dropCandidateIndex = -1;
        }

        public void PositionPlayers(bool instantly = false)
        {
            var playerCount = PlayersAttached.Count;
            if (dummyDropCandidateObject != null)
            {
                playerCount++;
            }

            if (playerCount == 0)
            {
                return;
            }

            // With two attached players and a preview at index 1, layout 2 places player 0, the
            // clone, then player 1 at positions 0, 1 and 2.
            var positions = playerPositions[playerCount - 1];

            var insertedOffset = false;

            for (int i = 0; i < playerCount; i++)
            {
                var position = positions.positions[i].transform.position;

                if (dropCandidateIndex == i && dummyDropCandidateObject != null)
                {
                    dummyDropCandidateObject.transform.position = position;
                    insertedOffset = true;
                    continue;
                }

                // Past the clone's slot, slot i holds attached player i - 1.
                var playerIndex = insertedOffset ? i - 1 : i;

                // The cast requires attached players to have a RectTransform. With instantly true
                // the position is set at once instead of being tweened.
                var playerTransform = (RectTransform) PlayersAttached[playerIndex].transform;
                if (instantly)
                {
                    playerTransform.position = position;
                }else
                {
                    Lerper.LerpTransform(playerTransform, position);
                }
            }
        }

        private int GetIndexOfDropCandidate()
        {
            var playerCount = PlayersAttached.Count;

            // Uses the layout with one more occupant than now and returns the first gap whose
            // midpoint lies right of the dragged item's x. With positions at x 0, 100 and 200 and
            // a drag at x 120, the midpoints are 50 and 150, giving index 1.
            var positions = playerPositions[playerCount];

            for (int i = 0; i < playerCount; i++)
            {
                var p1 = positions.positions[i].transform.position;
                var p2 = positions.positions[i + 1].transform.position;

                var middle = p1.x + (p2.x - p1.x) / 2;
                var dropX = dropCandidate.transform.position.x;

                if (middle > dropX)
                {
                    return i;
                }
            }
            return playerCount;
        }

        void Update()
        {
            if (dropCandidate != null)
            {
                var newDropIndex = GetIndexOfDropCandidate();
                // Players are laid out again only on a change, because LerpTransform restarts
                // running operations at Elapsed zero and calling it every frame would keep players
                // barely moving.
                if (newDropIndex != dropCandidateIndex)
                {
                    dropCandidateIndex = newDropIndex;

                    PositionPlayers();
                }
            }
        }
    }
}
