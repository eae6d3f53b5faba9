/*
 * Registers a button's click as a back action while the button exists, and clicks it on back only
 * when its GameObject is itself active.
 */
using Assets.Scripts.Helpers;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class AndroidBackButton : MonoBehaviour
{
		private Button button;

		void Start ()
		{
				this.button = this.GetComponent<Button>();

				BackButtonController.Instance.Add(this.PressBackButton);
		}

		void OnDestroy()
		{
				BackButtonController.Instance.Remove(this.PressBackButton);
		}

		private void PressBackButton()
		{
				if(this.gameObject.activeSelf)
				{
						this.button.onClick.Invoke();
				}
				
		}
}
