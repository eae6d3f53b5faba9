/*
 * Closeable Unity view that holds the card showing a newly added player.
 */
using UnityEngine;
using Assets.Scripts.ViewComponents.Common;

namespace Assets.Scripts.Views
{
    public class PlayerAddedView : CloseableView
    {
        public PlayerCardListElement playerCard;
    }
}
