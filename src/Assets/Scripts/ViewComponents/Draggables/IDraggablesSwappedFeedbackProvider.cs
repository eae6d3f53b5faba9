/*
 * A feedback hook after two Draggables have swapped, given both of their targets.
 */
namespace Assets.Scripts.ViewComponents.Draggables {
    public interface IDraggablesSwappedFeedbackProvider {
        void OnDraggablesSwapped(Draggable dropped, Draggable swapped, DragTarget target, DragTarget swapTarget);
    }
}
