/*
 * Shows a stat's name and value, and names its GameObject after the stat.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Models;

namespace Assets.Scripts.ViewComponents
{
	public class StatView : MonoBehaviour
	{
		[SerializeField] private Text nameText;
		[SerializeField] private Text valueText;
		[SerializeField] private Image bar;

		public void SetStatModel(StatModel stat)
		{
			gameObject.name = stat.Name;
			nameText.text = stat.Name;
			ApplyStatValue(stat.GetCurrentValue());
		}

		public void ApplyStatValue(float value)
		{
			valueText.text = Mathf.RoundToInt(value).ToString();
			// A value of 100 fills the bar; for example, 73.6 shows as 74 with the bar 73.6% full.
			bar.fillAmount = value / 100f;
		}
	}
}
