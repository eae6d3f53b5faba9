using Assets.Scripts.ViewComponents.MatchComponents;
using UnityEngine;
using UnityEngine.Assertions;

namespace Assets.Scripts.Views
{
    public class MatchSimulatorView : BaseView {
        [SerializeField]
        public MatchViewComponent[] MatchViews;
    }
}
