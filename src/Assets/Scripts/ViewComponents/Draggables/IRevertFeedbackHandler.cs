/*
 * A hook run with a target and a Draggable when a drag reverts.
 */
namespace Assets.Scripts.ViewComponents.Draggables {
    public interface IRevertFeedbackHandler {
        void OnRevert(DragTarget dragTarget, Draggable draggable);
    }
}
