/*
 * Single-place drop target that accepts according to its canAccept flag and offers to swap with
 * whatever Draggable it already holds. Its feedback images fade to half alpha on enter, the valid
 * or invalid one according to willAccept, and back to zero on leave or drop. Dropped or reverted
 * draggables are tweened to the slot's world position.
 */
using Assets.Scripts.ViewComponents.Draggables;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.TeamManagement
{
    public class PlayerSlot : MonoBehaviour, IDragTargetValidator, IDragTargetSwapEvaluator,
        IDraggableEnteredDragTargetFeedbackProvider, IDraggableLeftDragTargetFeedbackProvider, IDraggableDroppedOnDragTargetFeedbackProvider, IRevertFeedbackHandler
    {
        public Image invalid;
        public Image valid;
        public bool canAccept = true;
        public bool isSwappable = true;
        
        void Start()
        {
            // Feedback starts fully transparent so the first fade begins from zero.
            var invalidColor = invalid.color;
            invalidColor.a = 0;
            invalid.color = invalidColor;

            var validColor = valid.color;
            validColor.a = 0;
            valid.color = validColor;
        }

        public bool CanAccept(DragTarget target, Draggable draggable)
        {
            return canAccept;
        }

        #region IDragTargetSwapEvaluator implementation

        public bool WillSwap(DragTarget target, Draggable draggable)
        {
            // GetComponentInChildren also checks this object itself and by default skips inactive
            // children. A swap is offered only when a Draggable is found and isSwappable is set.
            var draggableChild = GetComponentInChildren<Draggable>();
            return isSwappable && draggableChild != null;
        }

        public Draggable GetSwapCandidate(DragTarget target, Draggable draggable)
        {
            return GetComponentInChildren<Draggable>();
        }
        #endregion

        #region IDraggableEnteredDragTargetFeedbackProvider Implementation
        public void OnDraggableEnteredDragTarget(DragTarget target, Draggable draggable, bool willAccept)
        {
            if (willAccept)
            {
                Lerper.LerpAlpha(valid, 0.5f);
            }
            else
            {
                Lerper.LerpAlpha(invalid, 0.5f);
            }
        } 
        #endregion

        #region IDraggableLeftDragTargetFeedbackProvider Implementation
        public void OnDraggableLeftDragTarget(DragTarget target, Draggable draggable, bool willAccept)
        {
            Lerper.LerpAlpha(valid, 0);
            Lerper.LerpAlpha(invalid, 0);
        } 
        #endregion

        #region IDraggableDroppedOnDragTargetFeedbackProvider Implementation
        public void OnDraggableDroppedOnDragTarget(Draggable draggable, DragTarget dragTarget, bool accepted)
        {
            // Only moves the draggable, tweening it to the slot's world position with an operation
            // keyed by its transform.
            Lerper.LerpTransform(draggable.transform, dragTarget.transform.position);
            
            Lerper.LerpAlpha(valid, 0);
            Lerper.LerpAlpha(invalid, 0);
        } 
        #endregion
        
        public void OnRevert(DragTarget dragTarget, Draggable draggable)
        {
            // A reverted draggable slides back to this slot's world position.
            Lerper.LerpTransform(draggable.transform, dragTarget.transform.position);
        }
    }
}
