/*
 * A base for views: virtual Show and Hide switch the GameObject on and off. RunCoroutine starts
 * coroutines on it, and these stop when the object is hidden.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public abstract class BaseView : MonoBehaviour
    {
        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        public void RunCoroutine(IEnumerator coroutine)
        {
            StartCoroutine(coroutine);
        }

        public void UpdateSortOrder(int sortOrder)
        {
            GetComponent<Canvas>().sortingOrder = sortOrder;
        }
    }
}
