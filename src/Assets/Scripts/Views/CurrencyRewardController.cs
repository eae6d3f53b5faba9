/*
 * Opens the currency reward view from its prefab and closes it when its close button is clicked.
 */
using Assets.Scripts.Views;

namespace Assets.Scripts.Views
{
	public class CurrencyRewardController : BaseViewController<CloseableView>
	{		
		public CurrencyRewardController()
		{
		    View.close.onClick.AddListener(Close);
		}

		protected override string ViewResourcePath
		{
			get { return "CurrencyRewardView"; }
		}
	}
}
