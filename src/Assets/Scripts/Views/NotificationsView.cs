/*
 * Unity references for the notifications list: close and read-all buttons, the row parent, the
 * unread count label, the empty-list message and the row prefab.
 */
using Assets.Scripts.ViewComponents;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class NotificationsView : BaseView
    {
        public Button close;
        public Button readAll;
        public RectTransform contentParent;
        public Text unread;
        public Text noMessages;
        public NotificationElement notificationElementPrefab;
    }
}
