/*
 * A closeable view with a title, a trophy list text and an empty-state text.
 */
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class TrophiesView : CloseableView
    {
        public Text title;
        public Text trophiesText;
        public Text emptyText;
    }
}
