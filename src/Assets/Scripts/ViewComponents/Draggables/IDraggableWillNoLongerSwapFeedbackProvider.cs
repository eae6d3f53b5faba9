/*
 * A feedback hook for when a pending swap between two Draggables is cancelled.
 */
namespace Assets.Scripts.ViewComponents.Draggables {
    public interface IDraggableWillNoLongerSwapFeedbackProvider {
        void OnDraggableWillNoLongerSwap(Draggable draggable, Draggable swapFor);
    }
}
