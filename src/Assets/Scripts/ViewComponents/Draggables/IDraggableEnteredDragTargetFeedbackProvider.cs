/*
 * A feedback hook for a Draggable entering a target, with the expected acceptance.
 */
namespace Assets.Scripts.ViewComponents.Draggables {
    public interface IDraggableEnteredDragTargetFeedbackProvider {
        void OnDraggableEnteredDragTarget(DragTarget target, Draggable draggable, bool willAccept);
    }
}
