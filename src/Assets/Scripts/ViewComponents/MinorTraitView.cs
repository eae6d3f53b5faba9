/*
 * Writes a minor trait's text into the description label.
 */
using Assets.Scripts.Database;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents
{
	public class MinorTraitView : MonoBehaviour
	{
		[SerializeField]
		public Text descriptionText;

		public void SetTrait(MinorTrait trait)
		{
			descriptionText.text = trait.Text;
		}
	}
}
