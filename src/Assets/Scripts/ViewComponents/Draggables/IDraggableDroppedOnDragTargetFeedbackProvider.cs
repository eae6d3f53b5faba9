/*
 * A feedback hook for a drop on a target, told whether the drop was accepted.
 */
namespace Assets.Scripts.ViewComponents.Draggables {
    public interface IDraggableDroppedOnDragTargetFeedbackProvider {
        void OnDraggableDroppedOnDragTarget(Draggable draggable, DragTarget dragTarget, bool accepted);
    }
}
