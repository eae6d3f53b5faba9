/*
 * A feedback hook for when a Draggable would swap with another on drop.
 */
namespace Assets.Scripts.ViewComponents.Draggables {
    public interface IDraggableWillSwapFeedbackProvider {
        void OnDraggableWillSwap(Draggable draggable, Draggable swapFor);
    }
}
