/*
 * A feedback hook for a Draggable leaving a target, with the expected acceptance.
 */
namespace Assets.Scripts.ViewComponents.Draggables {
    public interface IDraggableLeftDragTargetFeedbackProvider {
        void OnDraggableLeftDragTarget(DragTarget target, Draggable draggable, bool willAccept);
    }
}
