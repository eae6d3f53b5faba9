/*
 * Coordinates dragging among the OldDraggablePlayer objects found under this one at Start, and
 * publishes which player is being dragged for drop targets to read. While a drag is in progress,
 * every player's CanvasGroup stops blocking raycasts so that pointer events reach the targets
 * beneath the dragged item.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OldDragHandler : MonoBehaviour {

    private OldDraggablePlayer[] players;

    public OldDraggablePlayer CurrentPlayerBeingDragged { get; private set; }

    void Start()
    {
        // Only players present at Start are wired up.
        players = GetComponentsInChildren<OldDraggablePlayer>();

        foreach (var player in players)
        {
            player.OnDragStart += HandlePlayerDragStart;
            player.OnDragEnd += HandlePlayerDragEnd;
        }
    }

    private void HandlePlayerDragEnd(OldDraggablePlayer player)
    {
        CurrentPlayerBeingDragged = null;

        foreach (var p in players)
        {
            p.CanvasGroup.blocksRaycasts = true;
        }
    }

    private void HandlePlayerDragStart(OldDraggablePlayer player)
    {
        CurrentPlayerBeingDragged = player;

        foreach (var p in players)
        {
            p.CanvasGroup.blocksRaycasts = false;
        }
    }

}
