/*
 * Feedback component for a draggable. It scales the item up to 1.5 when a drag starts and back to
 * 1 when it ends. It fades a pending swap partner to half alpha and back, and on a completed swap
 * animates the swapped item to its new target's position at full alpha. The enter, leave and drop
 * callbacks do nothing. DragHandler reaches it through GetComponent on the draggables involved.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Assets.Scripts.ViewComponents.Draggables.Impl {
    public class DraggableImpl : MonoBehaviour, IDraggableEnteredDragTargetFeedbackProvider, IDraggableLeftDragTargetFeedbackProvider, IDraggableDroppedOnDragTargetFeedbackProvider, IDragStartFeedbackProvider, IDragEndFeedbackProvider, IDraggablesSwappedFeedbackProvider, IDraggableWillSwapFeedbackProvider, IDraggableWillNoLongerSwapFeedbackProvider {
        public void OnDraggableEnteredDragTarget(DragTarget target, Draggable draggable, bool willAccept) {
        }

        public void OnDraggableLeftDragTarget(DragTarget target, Draggable draggable, bool willAccept) {
        }

        public void OnDraggableDroppedOnDragTarget(Draggable draggable, DragTarget dragTarget, bool accepted) {
        }

        public void OnDragStart(Draggable draggable) {
            Grow();
        }

        public void OnDragEnd(Draggable draggable) {
            Shrink();
        }

        /// <summary>
        /// swapTarget is the dragged item's original target, where DragHandler has already
        /// re-parented the swapped item; the lerp moves it there visually.
        /// </summary>
        public void OnDraggablesSwapped(Draggable dropped, Draggable swapped, DragTarget target, DragTarget swapTarget) {
            Debug.Log("swapped");
            Lerper.LerpTransform(swapped.transform, swapTarget.transform.position, null);
            Lerper.LerpAlpha(swapped.GetComponent<Image>(), 1f);
        }

        public void OnDraggableWillSwap(Draggable draggable, Draggable swapFor) {
            Lerper.LerpAlpha(swapFor.GetComponent<Image>(), 0.5f);
        }

        public void OnDraggableWillNoLongerSwap(Draggable draggable, Draggable swapFor) {
            Lerper.LerpAlpha(swapFor.GetComponent<Image>(), 1f);
        }

        private void Grow() {
            // Drives all three axes from the current x scale toward 1.5, keeping the scale
            // uniform.
            Lerper.Lerp(transform, 1.5f, () => transform.localScale.x, (t) => {
                    var scale = transform.localScale;
                    scale.x = scale.y = scale.z = t;
                    transform.localScale = scale;
                }, false, 0f);
        }

        private void Shrink() {
            Lerper.Lerp(transform, 1f, () => transform.localScale.x, (t) => {
                    var scale = transform.localScale;
                    scale.x = scale.y = scale.z = t;
                    transform.localScale = scale;
                }, false, 0f);
        }
    }
}
