using System;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(CanvasGroup))]
public class OldDraggablePlayer : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public event Action<OldDraggablePlayer> OnDragStart;
    public event Action<OldDraggablePlayer> OnDragEnd;

    public CanvasGroup CanvasGroup { get; private set; }

    private OldDragTarget attachedTarget;
    private Vector3 dragStartPosition;

    void Awake()
    {
        CanvasGroup = GetComponent<CanvasGroup>();
    }

    public void NotifyAttached(OldDragTarget target)
    {
        attachedTarget = target;
    }

    public void NotifyUnattached(OldDragTarget target)
    {
        if (attachedTarget == target)
        {
            attachedTarget = null;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        dragStartPosition = transform.position;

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
        if (attachedTarget == null)
        {
            // Not dropped on a target: go back to where the drag started
            Lerper.LerpTransform(transform, dragStartPosition);
        }

        if (OnDragEnd != null)
        {
            OnDragEnd(this);
        }
    }
}
