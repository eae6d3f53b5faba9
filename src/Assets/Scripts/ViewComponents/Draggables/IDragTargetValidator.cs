/*
 * Answers whether a given DragTarget can accept a given Draggable.
 */
namespace Assets.Scripts.ViewComponents.Draggables {
    public interface IDragTargetValidator {
        bool CanAccept(DragTarget target, Draggable draggable);
    }
}
