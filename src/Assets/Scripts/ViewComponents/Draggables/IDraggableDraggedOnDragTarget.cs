/*
 * Notified when a Draggable is dragged over a target, along with whether it would be accepted.
 */
namespace Assets.Scripts.ViewComponents.Draggables {
    public interface IDraggableDraggedOnDragTarget {
        void OnDraggableDraggedOnDragTarget(DragTarget target, Draggable draggable, bool willAccept);
    }
}
