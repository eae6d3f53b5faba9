/*
 * A BaseView that exposes just a close button for controllers to wire.
 */
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
	public class CloseableView : BaseView
	{
		public Button close;
	}
}
