/*
 * Holds the UI parts of one calendar day cell: icon, background, month, day number, day name,
 * event text and canvas group. Nothing in this class fills them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.Calendar
{
	public class CalendarDay : MonoBehaviour 
	{
		public Image icon;
		public Image background;
		public Text monthText;
		public Text dayNumberText;
		public Text dayText;
		public Text eventText;
		public CanvasGroup canvasGroup;
	}
}
