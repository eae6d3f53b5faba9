/*
 * Shows one stat's name and value, renames its GameObject to the stat name, and colours the
 * background by value through GameConstants.GetValueBasedColor.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Config;

namespace Assets.Scripts.ViewComponents
{
	public class BasicStatView : MonoBehaviour 
	{
        public Image star;
		[SerializeField] private Text nameText;
		[SerializeField] private Text valueText;
		[SerializeField] private Image background;

		public void SetStatModel(string name, int value)
		{
			gameObject.name = name;
			nameText.text = name;
			valueText.text = value.ToString();
			background.color = GameConstants.GetValueBasedColor(value);
		}
	}
}
