/*
 * A callback contract that is run with the Draggable whose drag has ended.
 */
namespace Assets.Scripts.ViewComponents.Draggables {
    public interface IDragEndFeedbackProvider {
        void OnDragEnd(Draggable draggable);
    }
}
