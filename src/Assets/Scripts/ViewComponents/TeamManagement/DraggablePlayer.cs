/*
 * Gives visual feedback while a player card is dragged: it scales the card up to 1.5 when a drag
 * starts and back to 1 when the drag ends or is reverted. When a drop would swap with another
 * draggable, that other card is faded to half opacity through its CanvasGroup. It returns to full
 * opacity if the swap is abandoned. On an actual swap it is moved to the swap target's position
 * and made opaque again. All animation goes through Lerper.
 */
using Assets.Scripts.Models.Match;
using Assets.Scripts.ViewComponents.Draggables;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.TeamManagement
{
    public class DraggablePlayer : MonoBehaviour, IDraggableEnteredDragTargetFeedbackProvider, IDraggableLeftDragTargetFeedbackProvider, IDraggableDroppedOnDragTargetFeedbackProvider, IDragStartFeedbackProvider, IDragEndFeedbackProvider, IDraggablesSwappedFeedbackProvider, IDraggableWillSwapFeedbackProvider, IDraggableWillNoLongerSwapFeedbackProvider, IRevertFeedbackHandler
    {
        public void OnDraggableEnteredDragTarget(DragTarget target, Draggable draggable, bool willAccept)
        {
            if(willAccept)
            {
                
            }
        }

        public void OnDraggableLeftDragTarget(DragTarget target, Draggable draggable, bool willAccept)
        {

        }

        public void OnDraggableDroppedOnDragTarget(Draggable draggable, DragTarget dragTarget, bool accepted)
        {
            
        }

        public void OnDragStart(Draggable draggable)
        {
            Lerper.Stop(transform);
            Grow();
        }

        public void OnDragEnd(Draggable draggable)
        {
            Shrink();
        }

        public void OnRevert(DragTarget dragTarget, Draggable draggable)
        {
            Shrink();
        }

        public void OnDraggablesSwapped(Draggable dropped, Draggable swapped, DragTarget target, DragTarget swapTarget)
        {
            Debug.Log("swapped");
            // Sends the displaced draggable to swapTarget's world position and sets its alpha back
            // to 1, undoing the 0.5 fade applied in OnDraggableWillSwap. Both draggables need a
            // CanvasGroup for the fades.
            Lerper.LerpTransform(swapped.transform, swapTarget.transform.position, null);
            Lerper.LerpAlpha(swapped.GetComponent<CanvasGroup>(), 1);
        }

        public void OnDraggableWillSwap(Draggable draggable, Draggable swapFor)
        {

            Lerper.LerpAlpha(swapFor.GetComponent<CanvasGroup>(), 0.5f);
        }

        public void OnDraggableWillNoLongerSwap(Draggable draggable, Draggable swapFor)
        {
            Lerper.LerpAlpha(swapFor.GetComponent<CanvasGroup>(), 1);
        }

        /// <summary>
        /// Animates toward a scale of 1.5. The getter reads only localScale.x as the current value,
        /// and the setter writes t to x, y and z, so a non-uniform starting scale ends up uniform.
        /// </summary>
        private void Grow()
        {
            Lerper.Lerp(transform, 1.5f, () => transform.localScale.x, t =>

            {
                Vector3 scale = transform.localScale;
                scale.x = scale.y = scale.z = t;
                transform.localScale = scale;
            }, false, 0f);
        }

        /// <summary>
        /// Same animation as Grow, but it targets 1, the resting scale, for both drag end and
        /// revert.
        /// </summary>
        private void Shrink()
        {
            Lerper.Lerp(transform, 1f, () => transform.localScale.x, t =>
            {
                Vector3 scale = transform.localScale;
                scale.x = scale.y = scale.z = t;
                transform.localScale = scale;
            }, false, 0f);
        }
    }
}
