/*
 * A callback contract that is run with the Draggable whose drag has begun.
 */
namespace Assets.Scripts.ViewComponents.Draggables {
    public interface IDragStartFeedbackProvider {
        void OnDragStart(Draggable draggable);
    }
}
