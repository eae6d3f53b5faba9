/*
 * Tweens float values toward targets over time, driven from a single scene object that is created
 * lazily. Each static helper wraps reads and writes of a property in getter and setter delegates,
 * bundles them into an operation under a key, and queues it through DoLerp. Update then advances
 * every queued operation once per frame, calls OnComplete and drops the operation once all its
 * values arrive. Keys are compared with Equals, so by default a new operation replaces any running
 * one on the same object, whatever property that one animates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Lerper : MonoBehaviour
{
    /// <summary>
    /// One queued animation. Elapsed feeds the interpolation factor, Delay counts down before
    /// Elapsed starts growing, and LerpProps shrinks as each value reaches its target.
    /// </summary>
    class LerpOperation
    {
        public object Key { get; set; }
        public float Elapsed { get; set; }
        public float Delay { get; set; }

        public Action OnComplete;
        public List<LerpProp> LerpProps { get; set; }
    }
    
    /// <summary>
    /// A single animated float: Getter reads the current value each frame and Setter writes the
    /// interpolated result back.
    /// </summary>
    class LerpProp
    {
        public float Target { get; set; }
        public Action<float> Setter { get; set; }
        public Func<float> Getter { get; set; }
    }

    private static Lerper instance;

    /// <summary>
    /// Pending operations, removed by Update as they finish or as their target throws.
    /// </summary>
    private List<LerpOperation> lerps = new List<LerpOperation>();

    public static void Stop<TKey>(TKey key)
    {
        Instance.StopByKey(key);
    }

    /// <summary>
    /// With unique true, any running operation whose key equals key is dropped first, so a second
    /// call on the same object restarts the animation from the current value.
    /// </summary>
    public static void Lerp<TKey>(TKey key, float target, Func<float> getter, Action<float> setter, bool unique = true, float delay = 0)
    {
        Instance.DoLerp(key, unique, delay: delay, lerpProps: new[]
        {
            new LerpProp
            {
                Target = target,
                Getter = getter,
                Setter = setter
            }
        });
    }

    public static void LerpAlpha(Image image, float target)
    {
        Lerp(image, target, () => image.color.a, a =>
        {
            // Color is a struct, so a copy is changed and assigned back; assigning image.color.a
            // directly would not compile.
            var currentColor = image.color;
            currentColor.a = a;
            image.color = currentColor;
        });
    }

    public static void LerpAlpha(CanvasGroup canvasGroup, float target)
    {
        Lerp(canvasGroup, target, () => canvasGroup.alpha, a =>
        {
            canvasGroup.alpha = a;
        });
    }

    public static void LerpTransform(Transform transform, Vector3 target, Action onComplete = null)
    {
        // The three axes run as separate props under one operation keyed by the transform, so
        // onComplete fires only after x, y and z have all arrived. Because unique defaults to
        // true, this also cancels any other operation keyed by the same transform, including a
        // scale lerp.
        Instance.DoLerp(transform, onComplete: onComplete, lerpProps: new[]
        {
            new LerpProp
            {
                 Target = target.x,
                 Getter = () => transform.position.x,
                 Setter = x =>
                 {
                     // Each setter reads the whole world position fresh and changes one axis, so
                     // values written by sibling props earlier in the same frame are kept.
                     var tempPos = transform.position;
                     tempPos.x = x;
                     transform.position = tempPos;
                 }
            },
            new LerpProp
            {
                 Target = target.y,
                Getter = () => transform.position.y,
                Setter = y =>
                {
                    var tempPos = transform.position;
                    tempPos.y = y;
                    transform.position = tempPos;
                }
            },
            new LerpProp
            {
                Target = target.z,
                Getter = () => transform.position.z,
                Setter = z =>
                {
                    var tempPos = transform.position;
                    tempPos.z = z;
                    transform.position = tempPos;
                }
            }
        });
    }

    public static void LerpScale(Transform transform, float target)
    {
        // The current x scale stands for all three axes, and each step writes the same value to x,
        // y and z. unique is false, so earlier operations on this transform keep running alongside
        // this one.
        Lerp(transform, target, () => transform.localScale.x, t =>
        {
            var localScale = transform.localScale;
            localScale.x = localScale.y = localScale.z = t;
            transform.localScale = localScale;
        }, false);
    }

    /////////////////////////////////////////////////////////////////////////////////

    public void StopByKey<TKey>(TKey key)
    {
        // Removes every operation whose key equals key without calling its OnComplete.
        lerps.RemoveAll(l => l.Key.Equals(key));
    }

    void DoLerp<TKey>(TKey key, bool unique = true, Action onComplete = null, float delay = 0, params LerpProp[] lerpProps)
    {
        // A null key returns without queueing anything, so the setter is never called.
        if (key == null)
        {
            return;
        }

        var lerpOperation = new LerpOperation
        {
            Key = key,
            LerpProps = lerpProps.ToList(),
            OnComplete = onComplete,
            Delay = delay
        };

        if (unique)
        {
            lerps.RemoveAll(l =>
            {
                return (l.Key.Equals(key));
            });
        }

        lerps.Add(lerpOperation);
    }

    void Update()
    {
        // Time.deltaTime is scaled by Time.timeScale, so a time scale of 0 freezes every lerp.
        var dt = Time.deltaTime;

        // Iterating a copy lets operations be removed from lerps inside the loop, and lets
        // OnComplete callbacks queue new ones there. New operations first advance on the next
        // frame.
        var lerpsCopy = lerps.ToArray();
        foreach (var lerp in lerpsCopy)
        {
            if (lerp.Key == null)
            {
                lerps.Remove(lerp);
                continue;
            }

            try
            {
                // The delay is spent first. The frame on which it drops to zero or below is still
                // skipped, so Elapsed starts growing on the following frame and any overshoot is
                // discarded.
                if (lerp.Delay > 0)
                {
                    lerp.Delay -= dt;
                    continue;
                }

                lerp.Elapsed += dt;

                var removeLerp = false;

                foreach (var lerpProp in lerp.LerpProps.ToArray())
                {
                    var start = lerpProp.Getter();
                    var end = lerpProp.Target;
                    // Start is re-read every frame, so each step covers the fraction Elapsed of
                    // the remaining distance, an ease-out. Mathf.Lerp clamps Elapsed at 1, which
                    // lands exactly on the target. With start 0, target 1 and 0.1 s frames the
                    // values are 0.1, then 0.1 + 0.2 × 0.9 = 0.28, then 0.28 + 0.3 × 0.72 = 0.496,
                    // and the target is reached no later than one second after the delay.
                    var value = Mathf.Lerp(start, end, lerp.Elapsed); 
                    lerpProp.Setter(value);

                    // A prop counts as finished within 0.00001 of its target and is then dropped,
                    // so later frames stop writing it.
                    if (Math.Abs(value -  end) < 0.00001f)
                    {
                        lerp.LerpProps.Remove(lerpProp);
                    }

                    if (lerp.LerpProps.Count == 0)
                    {
                        // removeLerp keeps OnComplete from running twice for one operation within
                        // this frame's loop.
                        if (lerp.OnComplete != null && removeLerp == false)
                        {
                            lerp.OnComplete();
                        }

                        removeLerp = true;
                        lerps.Remove(lerp);
                    }
                }
            }
            catch (MissingReferenceException)
            {
                // When a getter, setter or OnComplete throws MissingReferenceException (as happens
                // when the Unity object it touches was destroyed) or NullReferenceException, the
                // operation is dropped and its remaining props are never written again.
                lerps.Remove(lerp);
            }
            catch (NullReferenceException)
            {
                lerps.Remove(lerp);
            }
        }
    }

    private static Lerper Instance
    {
        get
        {
            // Unity's overloaded == also reports a destroyed component as null. After the host
            // object is destroyed, the next use creates a fresh one with an empty operation list.
            if (instance == null)
            {
                var gameObject = new GameObject();
                instance = gameObject.AddComponent<Lerper>();
            }

            return instance;
        }
    }


}
