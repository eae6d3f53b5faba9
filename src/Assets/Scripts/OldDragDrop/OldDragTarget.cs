/*
 * Drop zone that lines up to maxPlayers dragged players using preset layouts, with a live preview
 * while a player hovers over it. Pointer enter clones the dragged player as a half-transparent
 * placeholder, and Update keeps working out from its x position which gap it sits in;
 * PositionPlayers then lays the attached players out around that gap. On drop, the remembered
 * index is used to insert the real player, and picking that player up again detaches it through
 * its OnDragStart event. The current drag is read from OldDragHandler, which must be assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A Graphic is needed for the UI event system's raycasts to hit this object and deliver drop and
/// pointer events.
/// </summary>
[RequireComponent(typeof(Graphic))]
public class OldDragTarget : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    public OldDragHandler OldDragHandler;
    public int maxPlayers = 3;
    /// <summary>
    /// Layouts indexed by occupant count minus one. Entry k must hold at least k + 1 position
    /// transforms, for every count up to maxPlayers.
    /// </summary>
    public PlayerPositions[] playerPositions;
    public Image validFeedback;
    public Image invalidFeedback;

    public List<OldDraggablePlayer> PlayersAttached { get; private set; }

    private OldDraggablePlayer dropCandidate;
    private GameObject dummyDropCandidateObject;
    /// <summary>
    /// Slot the placeholder occupies, or -1 when there is none.
    /// </summary>
    private int dropCandidateIndex;

    // Use this for initialization
    void Start () {
        PlayersAttached = new List<OldDraggablePlayer>();
        if (OldDragHandler == null)
        {
            throw new Exception("Drag target must have a drag handler reference set");
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (OldDragHandler.CurrentPlayerBeingDragged != null)
        {
            // Read before RemoveDropCandidate, which resets the index to -1.
            var dropIndex = dropCandidateIndex;
            RemoveDropCandidate();
            CancelFeedback();

            if (CanAcceptPlayer())
            {
                AddPlayer(OldDragHandler.CurrentPlayerBeingDragged, dropIndex);
            }

        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (OldDragHandler.CurrentPlayerBeingDragged != null)
        {
            if (CanAcceptPlayer())
            {
                Lerper.LerpAlpha(validFeedback, 0.5f);

                dropCandidate = OldDragHandler.CurrentPlayerBeingDragged;
                // The clone is parented beside the dragged player with worldPositionStays false,
                // and its Image alpha is halved to mark it as a preview.
                dummyDropCandidateObject = Instantiate(dropCandidate.gameObject);
                dummyDropCandidateObject.transform.SetParent(dropCandidate.transform.parent, false);

                var image = dummyDropCandidateObject.GetComponent<Image>();

                var colour = image.color;
                colour.a = 0.5f;
                image.color = colour;

                dropCandidateIndex = GetIndexOfDropCandidate();
                PositionPlayers();
            }
            else
            {
                Lerper.LerpAlpha(invalidFeedback, 0.5f);
            }

        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (OldDragHandler.CurrentPlayerBeingDragged != null)
        {
            CancelFeedback();
        }

        // The placeholder is removed even when no drag is active, which clears any stale preview.
        RemoveDropCandidate();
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
        PositionPlayers();
    }

    private bool CanAcceptPlayer()
    {
        // The count includes the incoming player: with maxPlayers 3, a third player is accepted
        // and a fourth refused.
        return PlayersAttached.Count + 1 <= maxPlayers;
    }

    private void CancelFeedback()
    {
        Lerper.LerpAlpha(invalidFeedback, 0);
        Lerper.LerpAlpha(validFeedback, 0);
    }

    private void AddPlayer(OldDraggablePlayer player, int index)
    {
        player.NotifyAttached(this);
        PlayersAttached.Insert(index, player);
        // Subscribing RemovePlayer means the player's next drag start detaches it and lays out the
        // rest; RemovePlayer unsubscribes again.
        player.OnDragStart += RemovePlayer;

        PositionPlayers();
    }

    private void RemovePlayer(OldDraggablePlayer player)
    {
        PlayersAttached.Remove(player);
        player.NotifyUnattached(this);
        player.OnDragStart -= RemovePlayer;

        PositionPlayers();
    }

    private void PositionPlayers()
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

        // The layout for the total occupant count is used. With two attached players and a
        // placeholder at index 1, layout 2 places player 0, the placeholder, then player 1 at
        // positions 0, 1 and 2.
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

            // Past the placeholder's slot, slot i holds attached player i - 1.
            var playerIndex = insertedOffset ? i - 1 : i;

            var playerTransform = PlayersAttached[playerIndex].transform;
            Lerper.LerpTransform(playerTransform, position);
        }
    }

    int GetIndexOfDropCandidate()
    {
        var playerCount = PlayersAttached.Count;

        // Uses the layout with one more occupant than now and returns the first gap whose midpoint
        // lies right of the dragged player's x. With positions at x 0, 100 and 200 and a drag at x
        // 120, the midpoints are 50 and 150, giving index 1.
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
            // Players are laid out again only when the index changes. LerpTransform replaces
            // running operations and restarts their Elapsed at zero, so calling it every frame
            // would keep players barely moving.
            if (newDropIndex != dropCandidateIndex)
            {
                dropCandidateIndex = newDropIndex;

                PositionPlayers();
            }
        }
    }

}
