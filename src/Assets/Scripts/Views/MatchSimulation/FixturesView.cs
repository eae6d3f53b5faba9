/*
 * Unity view with a close button, a scroll content parent and a fixture element prefab.
 */
using Assets.Scripts.ViewComponents;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class FixturesView : CloseableView
    {
        public RectTransform scrollParent;
        public FixtureComponent fixtureElement;
    }
}
