/*
 * Registers a back action that does nothing, so while it is the newest registration, back presses
 * are consumed without effect.
 */
using Assets.Scripts.Helpers;
using UnityEngine;
using UnityEngine.UI;

public class EmptyAndroidBackButton : MonoBehaviour
{
		void Start ()
		{	
				BackButtonController.Instance.Add(this.PressBackButton);
		}

		void OnDestroy()
		{
				BackButtonController.Instance.Remove(this.PressBackButton);
		}

		private void PressBackButton()
		{
		}
}
