/*
 * Generic base for controllers that each own one prefab-backed UI view. The constructor loads and
 * instantiates the prefab named by ViewResourcePath, takes its TView component, sends a
 * "screen-view" analytics event, and subscribes Close to the game restart event. Close either
 * plays a "Closed" animation and destroys the view after a short wait, or destroys it at once; in
 * both cases it then raises OnClose and clears its handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace Assets.Scripts.Views
{
    public abstract class BaseViewController<TView> where TView : BaseView
    {
        /// <summary>
        /// This runs before a derived constructor's body, so View already exists when subclasses
        /// use it. Because the virtual ViewResourcePath is read here, overrides must not depend on
        /// fields that the derived constructor sets.
        /// </summary>
        protected BaseViewController()
        {
            CreateView();
            // Closes this controller's view whenever the game restarts.
            Events.GameEvents.OnRestart += Close;
        }

        public TView View { get; private set; }

        /// <summary>
        /// The empty default makes CreateView throw, so every concrete controller must override
        /// this with a Resources path.
        /// </summary>
        protected virtual string ViewResourcePath
        {
            get{ return string.Empty;}
        }

        public event Action OnClose;

        public void Close()
        {
            if (View != null)
            {
                // With an Animator, the view plays its "Closed" state and is destroyed only after
                // WaitThenDestory, so the animation stays visible.
                var animator = View.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.Play("Closed");
                    View.RunCoroutine(WaitThenDestory());
                }
                else
                {
                    GameObject.Destroy(View.gameObject);
                    if (OnClose != null)
                    {
                        OnClose();
                        // Handlers are cleared after one call so a later close does not invoke
                        // them again.
                        OnClose = null;
                    }
                }
            }
        }

        private IEnumerator WaitThenDestory()
        {
            // The delay is a fixed 0.35 seconds from the start of the closing animation.
            yield return new WaitForSeconds(0.35f);
            GameObject.Destroy(View.gameObject);
            if (OnClose != null)
            {
                OnClose();
                OnClose = null;
            }
        }

        /// <summary>
        /// Checks run in this order: empty path, missing instance, then missing TView component.
        /// The analytics event is sent before the component check, so it is logged even when that
        /// check then throws.
        /// </summary>
        private void CreateView()
        {
            if (!string.IsNullOrEmpty(ViewResourcePath))
            {
                var view = GameObject.Instantiate(Resources.Load<GameObject>(ViewResourcePath));
                if (view != null)
                {
                    View = view.GetComponent<TView>();
                    var eventName = "screen-view";
                    var details = new Dictionary<string, object>() { { "name", ViewResourcePath } };
                    Analytics.CustomEvent(eventName, details);

                    if (View == null)
                    {
                        throw new Exception("No View Component Attached");
                    }
                }
                else
                {
                    throw new Exception("No View to display");
                }
            }
            else
            {
                throw new Exception("No View Resource Path");
            }
        }

        /// <summary>
        /// Creates an empty GameObject hidden from the hierarchy, keeps it across scene loads only
        /// when destoryOnLoad is false, adds component T and returns it.
        /// </summary>
        protected static T CreateHiddenObject<T>(bool destoryOnLoad = true)
        {
            var obj = new GameObject();
            if (!destoryOnLoad)
                GameObject.DontDestroyOnLoad(obj);
            obj.hideFlags = HideFlags.HideInHierarchy;
            return obj.AddComponent(typeof (T)).GetComponent<T>();
        }

        private void OnDestroy()
        {
            Events.GameEvents.OnRestart -= Close;
        }
    }
}
