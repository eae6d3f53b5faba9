/*
 * Decides whether a drop onto a target swaps, and with which Draggable.
 */
namespace Assets.Scripts.ViewComponents.Draggables {
    public interface IDragTargetSwapEvaluator {
        bool WillSwap(DragTarget target, Draggable draggable);

        Draggable GetSwapCandidate(DragTarget target, Draggable draggable);
    }
}
