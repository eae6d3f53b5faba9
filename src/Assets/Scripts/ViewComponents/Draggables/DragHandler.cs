/*
 * Coordinates drag and drop between Draggable and DragTarget components below this Canvas. It
 * subscribes to their events and tracks the item being dragged, the target under the pointer and a
 * possible swap partner. On an accepted drop it updates the items' CurrentDragTarget and parents.
 * Optional IDragTargetValidator and IDragTargetSwapEvaluator components on the target decide
 * acceptance and swapping. Visual responses go to feedback interfaces found by GetComponent on the
 * objects involved. The flow is drag start, pointer enter and exit on targets, an optional drop,
 * then drag end, which reads the flag the drop sets.
 */
using System.Collections.Generic;
using Assets.Scripts.ViewComponents.Draggables;
using Assets.Scripts.ViewComponents.Draggables.Impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.ViewComponents.Draggables {
    [RequireComponent(typeof(Canvas))]
    public class DragHandler : MonoBehaviour {

        private List<Draggable> draggables;
        private List<DragTarget> dragTargets; 

        /// <summary>
        /// Item being dragged between DragStart and DragEnd, and null when no drag is active. While
        /// it is null, enter and drop events do nothing and exit only clears the drop candidate.
        /// </summary>
        private Draggable currentDraggable;
        /// <summary>
        /// Item already held by the hovered target that would trade places with the dragged one. It
        /// is set on pointer enter or by per-frame validation, and cleared on exit or after a
        /// completed swap.
        /// </summary>
        private Draggable swapCandidate;
        /// <summary>
        /// Target under the pointer during a drag, kept even when it refuses the item. Update
        /// re-validates it each frame when validateEveryFrame is set.
        /// </summary>
        private DragTarget currentDropTargetCandidate;
        /// <summary>
        /// Set by an accepted drop and read, then reset, at drag end. This lets drag end tell an
        /// accepted drop from a release anywhere else, which gets revert feedback.
        /// </summary>
        private bool dropOccured;

        /// <summary>
        /// When true, Update re-checks acceptance and the swap partner every frame while hovering.
        /// Feedback then follows changes that happen without the pointer leaving the target.
        /// </summary>
        [SerializeField] private bool validateEveryFrame;
        /// <summary>
        /// Dragged items are re-parented here for the duration of the drag; Refresh throws if it is
        /// not assigned.
        /// </summary>
        [SerializeField] private Transform dragLayer;

        private void Start() {
            draggables = new List<Draggable>();
            dragTargets = new List<DragTarget>();
            Refresh();
        }

        /// <summary>
        /// Registers any child Draggable or DragTarget not yet known, so it can be called again
        /// after items are added. Each target's own Refresh also makes it the CurrentDragTarget of
        /// the draggables under it. The dragLayer check runs after registration, so handlers are
        /// already attached when it throws.
        /// </summary>
        public void Refresh() {
            var draggablesInChildren = GetComponentsInChildren<Draggable>();
            foreach (var draggable in draggablesInChildren) {
                Register(draggable);
            }

            var dragTargetsInChildren = GetComponentsInChildren<DragTarget>();
            foreach (var dragTarget in dragTargetsInChildren) {
                Register(dragTarget);
                dragTarget.Refresh();
            }

            if (dragLayer == null) {
                throw new System.Exception("dragLayer is not set");
            }
        }

        /// <summary>
        /// Detaches every handler and forgets all items. Refresh or Register must be called again
        /// before any drag is tracked.
        /// </summary>
        public void Clear() {

            foreach (var dragTarget in dragTargets) {
                dragTarget.PointerEnter -= HandleDragTargetOnPointerEnter;
                dragTarget.PointerExit -= HandleDragTargetOnPointerExit;
                dragTarget.Drop -= HandleDragTargetDrop;
            }

            foreach (var draggable in draggables) {
                draggable.DragStart -= HandleDraggableDragStart;
                draggable.DragEnd -= HandleDraggableDragEnd;
            }

            dragTargets.Clear();
            draggables.Clear();
        }

        public void Register(Draggable draggable) {
            // The Contains check stops a second subscription, which would otherwise run each
            // handler twice per event.
            if (!draggables.Contains(draggable)) {
                draggables.Add(draggable);
                draggable.DragStart += HandleDraggableDragStart;
                draggable.DragEnd += HandleDraggableDragEnd;
            }
        }

        public void Register(DragTarget dragTarget) {
            if (!dragTargets.Contains(dragTarget)) {
                dragTargets.Add(dragTarget);
                dragTarget.PointerEnter += HandleDragTargetOnPointerEnter;
                dragTarget.PointerExit += HandleDragTargetOnPointerExit;
                dragTarget.Drop += HandleDragTargetDrop;
            }
        }

        /// <summary>
        /// Acceptance feedback goes first. For an accepting target only, the swap partner is then
        /// looked up and will-swap feedback goes to both draggables and both targets.
        /// </summary>
        private void HandleDragTargetOnPointerEnter(DragTarget dragTarget) {
            if (currentDraggable != null) {
                // first of all, whether the target accepts the dragged item

                bool canAccept = CanAccept(dragTarget, currentDraggable);

                FeedbackHelper<IDraggableEnteredDragTargetFeedbackProvider>(
                    f => f.OnDraggableEnteredDragTarget(dragTarget, currentDraggable, canAccept),
                    dragTarget,
                    currentDraggable);

                if (canAccept) {
                    // then whether it will swap with a member

                    if (WillSwap(dragTarget, currentDraggable)) {

                        swapCandidate = GetSwapCandidate(dragTarget, currentDraggable);

                        FeedbackHelper<IDraggableWillSwapFeedbackProvider>(
                            f => f.OnDraggableWillSwap(currentDraggable, swapCandidate),
                            currentDraggable,
                            swapCandidate,
                            dragTarget,
                            currentDraggable.CurrentDragTarget);
                    }
                }
                currentDropTargetCandidate = dragTarget;
            }

        }

        private void HandleDragTargetOnPointerExit(DragTarget dragTarget) {
            if (currentDraggable != null) {
                var dragTargetFeedbackProvider = dragTarget.GetComponent<IDraggableLeftDragTargetFeedbackProvider>();
                if (dragTargetFeedbackProvider != null) {
                    // The third argument is passed as true whatever the target's actual
                    // acceptance.
                    dragTargetFeedbackProvider.OnDraggableLeftDragTarget(dragTarget, currentDraggable, true);
                }
                var draggableFeedbackProvider = currentDraggable.GetComponent<IDraggableLeftDragTargetFeedbackProvider>();
                if (draggableFeedbackProvider != null) {
                    draggableFeedbackProvider.OnDraggableLeftDragTarget(dragTarget, currentDraggable, true);
                }

                if (swapCandidate != null) {

                    FeedbackHelper<IDraggableWillNoLongerSwapFeedbackProvider>(
                        f => f.OnDraggableWillNoLongerSwap(currentDraggable, swapCandidate),
                        currentDraggable,
                        swapCandidate,
                        dragTarget,
                        currentDraggable.CurrentDragTarget);

                    swapCandidate = null;
                }
            }
            // Cleared outside the null check, so leaving a target always stops per-frame
            // validation of it.
            currentDropTargetCandidate = null;
        }

        private void HandleDraggableDragStart(Draggable draggable) {
            currentDraggable = draggable;
            // Lifting the item out of its target's hierarchy means a swap evaluator that searches
            // the original target's children finds only the resident item, not the dragged one.
            draggable.transform.SetParent(dragLayer);
            var draggableStartFeedbackProvider = draggable.GetComponent<IDragStartFeedbackProvider>();
            if (draggableStartFeedbackProvider != null) {
                draggableStartFeedbackProvider.OnDragStart(draggable);
            }

            // Turning off raycast blocking on every registered draggable, the dragged one
            // included, lets pointer enter, exit and drop events reach the DragTargets underneath.
            foreach (var otherDraggable in draggables) {
                if (otherDraggable != null && otherDraggable.CanvasGroup != null) {
                    otherDraggable.CanvasGroup.blocksRaycasts = false;
                }
            }
        }

        private void HandleDraggableDragEnd(Draggable draggable) {
            // The EventSystem calls OnDrop before OnEndDrag, so an accepted drop has already
            // changed CurrentDragTarget. Without one it is still the original target, and the item
            // returns where it started.
            draggable.transform.SetParent(draggable.CurrentDragTarget.transform);
            currentDraggable = null;
            var draggableEndFeedbackProvider = draggable.GetComponent<IDragEndFeedbackProvider>();
            if (draggableEndFeedbackProvider != null) {
                draggableEndFeedbackProvider.OnDragEnd(draggable);
            }

            // Revert feedback goes to the original target and the draggable only when no accepted
            // drop preceded this drag end.
            if (!dropOccured) {
                FeedbackHelper<IRevertFeedbackHandler>(
                    f => f.OnRevert(draggable.CurrentDragTarget, draggable),
                    draggable.CurrentDragTarget,
                    draggable);
            }

            foreach (var otherDraggable in draggables) {
                if (otherDraggable != null && otherDraggable.CanvasGroup != null) {
                    otherDraggable.CanvasGroup.blocksRaycasts = true;
                }
            }

            // Reset so the next drag starts assuming no drop.
            dropOccured = false;
        }

        /// <summary>
        /// On an accepted drop, a swap moves the partner into the dragged item's original target,
        /// and the dragged item's CurrentDragTarget becomes this target. Its re-parenting waits
        /// until drag end. A refused drop changes nothing but still sends dropped feedback with
        /// accepted false.
        /// </summary>
        private void HandleDragTargetDrop(DragTarget dragTarget) {
            if (currentDraggable){
                var originalDragTarget = currentDraggable.CurrentDragTarget;

                var willAccept = CanAccept(dragTarget, currentDraggable);
                var willSwap = false;
                if (willAccept) {
                    willSwap = WillSwap(dragTarget, currentDraggable);
                    if (willSwap) {
                        // Uses the partner stored during hovering rather than asking the evaluator
                        // for it again.
                        swapCandidate.CurrentDragTarget = originalDragTarget;
                        swapCandidate.transform.SetParent(originalDragTarget.transform);
                    }
                    currentDraggable.CurrentDragTarget = dragTarget;
                    currentDropTargetCandidate = null;
                    dropOccured = true;
                }

                FeedbackHelper<IDraggableDroppedOnDragTargetFeedbackProvider>(
                    f => f.OnDraggableDroppedOnDragTarget(currentDraggable, dragTarget, willAccept),
                    dragTarget,
                    currentDraggable);

                if (willAccept && willSwap) {
                    FeedbackHelper<IDraggablesSwappedFeedbackProvider>(
                        f => f.OnDraggablesSwapped(currentDraggable, swapCandidate, dragTarget, originalDragTarget),
                        currentDraggable,
                        swapCandidate,
                        dragTarget,
                        originalDragTarget);
                    
                    swapCandidate = null;
                }
            }
        }

        /// <summary>
        /// Sends dragged-on feedback every frame, then compares the evaluator's current swap
        /// partner with the previous one. Example: previous A, now B sends will-swap for B and
        /// no-longer-swap for A. Previous A with WillSwap now false leaves swapCandidate as A, and
        /// nothing is sent.
        /// </summary>
        void Update() {
            if (validateEveryFrame) {
                if (currentDraggable != null && currentDropTargetCandidate != null) {
                    var canAccept = CanAccept(currentDropTargetCandidate, currentDraggable);

                    FeedbackHelper<IDraggableDraggedOnDragTarget>(
                            f => f.OnDraggableDraggedOnDragTarget(currentDropTargetCandidate, currentDraggable, canAccept),
                            currentDropTargetCandidate,
                            currentDraggable);


                    if (canAccept) {
                        var previousSwapCandidate = swapCandidate;
                        var willSwap = WillSwap(currentDropTargetCandidate, currentDraggable);
                        
                        if (willSwap) {
                            swapCandidate = GetSwapCandidate(currentDropTargetCandidate, currentDraggable);
                            if (swapCandidate != previousSwapCandidate) {
                                FeedbackHelper<IDraggableWillSwapFeedbackProvider>(
                                        f => f.OnDraggableWillSwap(currentDraggable, swapCandidate),
                                        currentDraggable, swapCandidate, currentDropTargetCandidate,
                                        currentDraggable.CurrentDragTarget);
                            }
                        }

                        if (previousSwapCandidate != null && previousSwapCandidate != swapCandidate) {

                            FeedbackHelper<IDraggableWillNoLongerSwapFeedbackProvider>(
                                    f => f.OnDraggableWillNoLongerSwap(currentDraggable, previousSwapCandidate),
                                    currentDraggable, previousSwapCandidate, currentDropTargetCandidate,
                                    currentDraggable.CurrentDragTarget);
                            
                        }
                    }
                }
            }
        }


        /// <summary>
        /// A target without a validator accepts every draggable.
        /// </summary>
        private bool CanAccept(DragTarget target, Draggable draggable) {
            bool canAccept = true;
            var validator = target.GetComponent<IDragTargetValidator>();
            if (validator != null) {
                canAccept = validator.CanAccept(target, draggable);
            }
            return canAccept;
        }

        /// <summary>
        /// A target without an evaluator never swaps, and GetSwapCandidate then returns null.
        /// </summary>
        private bool WillSwap(DragTarget target, Draggable draggable) {
            var swapEvaluator = target.GetComponent<IDragTargetSwapEvaluator>();
            if (swapEvaluator != null) {
                return swapEvaluator.WillSwap(target, draggable);
            }
            return false;
        }

        private Draggable GetSwapCandidate(DragTarget target, Draggable draggable) {
            var swapEvaluator = target.GetComponent<IDragTargetSwapEvaluator>();
            if (swapEvaluator != null) {
                return swapEvaluator.GetSwapCandidate(target, draggable);
            }
            return null;
        }

        /// <summary>
        /// Looks up a T on each given component and runs the action on those that have one,
        /// skipping the rest. One event can then reach feedback components on both draggables and
        /// both targets.
        /// </summary>
        private static void FeedbackHelper<T>(System.Action<T> action, params Component[] objects) {
            foreach (var o in objects) {
                var handler = o.GetComponent<T>();
                if (handler != null) {
                    action(handler);
                }
            }
        }
    }
}
