/*
 * Shows a stat's name and current value, renames its GameObject after the stat, and fills the bar
 * with the stat's progress to its next level.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Models;

namespace Assets.Scripts.ViewComponents
{
	public class ScaledStatView : MonoBehaviour
	{
		[SerializeField] private Text nameText;
		[SerializeField] private Text valueText;
		[SerializeField] private Image progressBar;

		public void SetStatModel(StatModel stat)
		{
			gameObject.name = stat.Name;
			nameText.text = stat.Name;
			valueText.text = stat.GetCurrentValue().ToString();
			progressBar.fillAmount = stat.GetProgressToNextLevel();
		}
	}
}
