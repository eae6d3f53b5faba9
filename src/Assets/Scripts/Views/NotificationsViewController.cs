/*
 * Builds the notifications screen from the saved notifications. One row element is created per
 * notification and tracked in a dictionary. The unread counter and the empty-list message are
 * recomputed from the save data after every change. Read, read-all and delete actions update the
 * stored models first and then refresh the counts. Rows are built once in the constructor, so
 * notifications added while the screen is open get no row.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Notifications;
using Assets.Scripts.ViewComponents;

namespace Assets.Scripts.Views
{
    public class NotificationsViewController : BaseViewController<NotificationsView>
    {
        /// <summary>
        /// Maps each notification model to its row. HandleReadAllClicked uses it to refresh the
        /// rows whose models it changes.
        /// </summary>
        Dictionary<Notification, NotificationElement> notificationElements;

        public NotificationsViewController()
        {
            notificationElements = new Dictionary<Notification, NotificationElement>();
            View.close.onClick.AddListener(Close);
            View.readAll.onClick.AddListener(HandleReadAllClicked);
            PopulateNotificationElements();
            UpdateUnreadAmount();
        }

        private void PopulateNotificationElements()
        {
            // Rows are created in the reverse of the stored order, so the last stored notification
            // is placed first under the parent.
            var models = GenericSingleton<SaveGameData>.Instance.Notifications.AllModels.ToArray().Reverse();
            
            foreach (var notification in models)
            {
                var element = UnityEngine.Object.Instantiate(View.notificationElementPrefab);
                element.transform.SetParent(View.contentParent, false);

                element.SetUp(notification);

                element.OnRead += HandleReadClicked;
                element.OnDeleted += HandleElementDeleteClicked;

                // Dictionary.Add throws if the same notification instance appears twice in the
                // stored collection.
                notificationElements.Add(notification, element);
            }
        }

        private void UpdateUnreadAmount()
        {
            // The count is always taken from the full saved collection, not from the rows, so it
            // reflects deletions and reads made anywhere.
            var unread = GenericSingleton<SaveGameData>.Instance.Notifications.AllModels
                                    .Where(x => x.HasBeenRead == false).ToArray();
            View.unread.text = unread.Length.ToString();

            // The empty-list message is shown only when the saved collection has zero
            // notifications. Unread counts play no part in this.
            View.noMessages.gameObject.SetActive(GenericSingleton<SaveGameData>.Instance.Notifications.AllModels.Count == 0);
        }

        private void HandleReadAllClicked()
        {
            var notifications = GenericSingleton<SaveGameData>.Instance.Notifications.AllModels
                                    .Where(x => x.HasBeenRead == false);

            foreach (var notification in notifications)
            {
                notification.HasBeenRead = true;

                // Notifications that have no row, such as ones added after this screen was built,
                // are marked read but not redrawn.
                if (notificationElements.ContainsKey(notification))
                {
                    notificationElements[notification].UpdateView();
                }
            }

            UpdateUnreadAmount();
        }

        /// <summary>
        /// Removes the notification from the saved collection and recounts. The row raised the
        /// event itself and is not touched here.
        /// </summary>
        private void HandleElementDeleteClicked(Notification notification)
        {
            GenericSingleton<SaveGameData>.Instance.Notifications.Delete(notification);
            UpdateUnreadAmount();
        }

        /// <summary>
        /// Marks a single notification read and refreshes only the counter. Redrawing the row is
        /// left to the element that raised the event.
        /// </summary>
        private void HandleReadClicked(Notification notification)
        {
            notification.HasBeenRead = true;
            UpdateUnreadAmount();
        }

        protected override string ViewResourcePath {
            get { return "NotificationsView"; }
        }
    }
}
