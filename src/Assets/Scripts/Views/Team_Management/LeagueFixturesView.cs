/*
 * Closeable Unity view with a title, a fixture block prefab and the scroll parent that holds the
 * blocks.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.ViewComponents;

namespace Assets.Scripts.Views
{
    public class LeagueFixturesView : CloseableView
    {
        public Text title;
        public FixtureBlock fixturePrefab;
        public RectTransform scrollParent;
    }
}
