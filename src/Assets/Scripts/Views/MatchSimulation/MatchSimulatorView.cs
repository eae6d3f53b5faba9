using Assets.Scripts.ViewComponents.MatchComponents;
using UnityEngine;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Each component receives the same main and other matches.
    /// </summary>
    public class MatchSimulatorView : BaseView {
        [SerializeField]
        public MatchViewComponent[] MatchViews;
    }
}
