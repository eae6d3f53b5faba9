/*
 * Per-target acceptance, swap rules and feedback. Acceptance comes from the canAccept flag. A swap
 * happens when isSwappable is set and the target already holds a Draggable among its children,
 * which becomes the swap candidate. A valid or invalid overlay fades to half alpha when a
 * draggable enters and back to zero on leave or drop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Assets.Scripts.ViewComponents.Draggables.Impl {
    public class Validator : MonoBehaviour, IDragTargetValidator, IDraggableEnteredDragTargetFeedbackProvider, IDraggableLeftDragTargetFeedbackProvider, IDraggableDroppedOnDragTargetFeedbackProvider, IDragTargetSwapEvaluator {

        public Image invalid;
        public Image valid;

        public bool canAccept = true;
        public bool isSwappable = true;

        /// <summary>
        /// Both overlays start fully transparent with their colour kept, so they only appear
        /// through the enter feedback.
        /// </summary>
        void Start() {
            var c = invalid.color;
            c.a = 0f;
            invalid.color = c;
            c = valid.color;
            c.a = 0f;
            valid.color = c;
        }

        public bool CanAccept(DragTarget target, Draggable draggable) {
            return canAccept;
        }

        public bool WillSwap(DragTarget target, Draggable draggable) {
            // DragHandler moves the dragged item to the drag layer, so this finds the target's
            // resident item rather than the one being dragged.
            var childDraggable = GetComponentInChildren<Draggable>();
            return isSwappable && childDraggable != null;
        }

        public Draggable GetSwapCandidate(DragTarget target, Draggable draggable) {
            return GetComponentInChildren<Draggable>();
        }

        public void OnDraggableEnteredDragTarget(DragTarget target, Draggable draggable, bool willAccept) {
            if (willAccept) {
                Lerper.LerpAlpha(valid, 0.5f);
            }
            else {
                Lerper.LerpAlpha(invalid, 0.5f);
            }
        }

        public void OnDraggableLeftDragTarget(DragTarget target, Draggable draggable, bool willAccept) {
            Lerper.LerpAlpha(valid, 0f);
            Lerper.LerpAlpha(invalid, 0f);
        }

        public void OnDraggableDroppedOnDragTarget(Draggable draggable, DragTarget dragTarget, bool accepted) {
            Lerper.LerpAlpha(valid, 0f);
            Lerper.LerpAlpha(invalid, 0f);
        }
    }
}
