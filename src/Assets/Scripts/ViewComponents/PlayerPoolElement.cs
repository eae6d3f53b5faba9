/*
 * Holds references to a player pool row's UI parts for other code to fill in; it has no behaviour
 * of its own.
 */
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents
{
	public class PlayerPoolElement : MonoBehaviour
	{
		public Button button;

		public Text overallRating;
		public RectTransform energyBar;

		public Text playerName;

		public Button info;
		public PlayerPortraitView portrait;

		public GameObject tick;
	}
}
