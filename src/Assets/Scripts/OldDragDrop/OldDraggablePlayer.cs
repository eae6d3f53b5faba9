/*
 * Moves a UI element with the mouse while it is dragged, and raises OnDragStart and OnDragEnd with
 * itself. NotifyAttached and NotifyUnattached let an OldDragTarget record itself as
 * AttachedTarget.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(CanvasGroup))]
public class OldDraggablePlayer : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public event Action<OldDraggablePlayer> OnDragStart;
    public event Action<OldDraggablePlayer> OnDragEnd;

    public CanvasGroup CanvasGroup { get; private set; }

    public OldDragTarget AttachedTarget { get; private set; }

    void Awake()
    {
        CanvasGroup = GetComponent<CanvasGroup>();
    }

    public void NotifyAttached(OldDragTarget target)
    {
        AttachedTarget = target;
    }

    public void NotifyUnattached(OldDragTarget target)
    {
        // Only the current target clears the link, so a late call from an earlier target leaves a
        // newer one in place.
        if (AttachedTarget == target)
        {
            AttachedTarget = null;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (OnDragStart != null)
        {
            OnDragStart(this);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (OnDragEnd != null)
        {
            OnDragEnd(this);
        }
    }
}
