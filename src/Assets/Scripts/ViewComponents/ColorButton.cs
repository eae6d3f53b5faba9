/*
 * A selectable colour swatch: Deselect dims its background to half alpha, and Select restores full
 * alpha and returns the swatch colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents
{
	public class ColorButton : MonoBehaviour 
	{
		public Button button;
		public Image color;
		public CanvasGroup background;

		public void Deselect()
		{
			background.alpha = 0.5f;
		}

		public Color Select()
		{
			background.alpha = 1f;
			return color.color;
		}
	}
}
