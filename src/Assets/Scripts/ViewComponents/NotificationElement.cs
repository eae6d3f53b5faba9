/*
 * Shows one notification as a list row and reports the user's actions on it through events. SetUp
 * shows the player's portrait with a view-player button when the notification has a primary
 * player, and otherwise an icon picked by the lowercase type name. The read button raises OnRead,
 * opens the body in a phone view and recolours the row. The delete button raises OnDeleted and
 * destroys the row.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Notifications;
using Assets.Scripts.ViewComponents.Common;
using Assets.Scripts.Views.Mobile;
using Assets.Scripts.Views;

namespace Assets.Scripts.ViewComponents
{
	public class NotificationElement : MonoBehaviour
	{
		[SerializeField]
		private Image background;

		[SerializeField]
		private Image iconBg;

		[SerializeField]
		private Image iconWhiteBg;

		[SerializeField]
		private Button read;

		[SerializeField]
		private Button delete;

		[SerializeField]
		private Button viewPlayer;

		[SerializeField]
		private Text title;

		[SerializeField]
		private IconController iconController;

		[SerializeField]
		private PlayerPortraitView portrait;

		[SerializeField]
		private Color readColor;

		[SerializeField]
		private Color unreadColor;

		private Notification notification;
		
		public event System.Action<Notification> OnDeleted;
		public event System.Action<Notification> OnRead;

		/// <summary>
		/// Each call adds listeners again, so calling SetUp twice on one element makes every click
		/// run its handler twice.
		/// </summary>
		public void SetUp(Notification notification)
		{
			this.notification = notification;

			if (notification.PrimaryPlayer != null)
			{
				portrait.gameObject.SetActive(true);
				portrait.Setup(notification.PrimaryPlayer.FaceData);
				viewPlayer.onClick.AddListener(HandleViewPlayerClicked);
			}
			else
			{
				iconController.Activate(notification.Type.ToString().ToLower());
				// Brand and Player icons are shown without either background image.
				if (notification.Type == NotificationType.Brand || notification.Type == NotificationType.Player)
				{
					iconBg.gameObject.SetActive(false);
					iconWhiteBg.gameObject.SetActive(false);
				}
			}

			read.onClick.AddListener(HandleReadClicked);
			delete.onClick.AddListener(HandleDeleteClicked);

			title.text = notification.Title;
			UpdateView();
		}

		public void UpdateView()
		{
			background.color = notification.HasBeenRead ? readColor : unreadColor ;
		}

		private void HandleViewPlayerClicked()
		{
			if (notification.PrimaryPlayer != null)
			{
				new PlayerCardViewController(notification.PrimaryPlayer, false);
			}
		}

		private void HandleReadClicked()
		{
			if (OnRead != null)
			{
				// UpdateView runs after OnRead, so the background reflects any change subscribers
				// make to HasBeenRead.
				OnRead(notification);
			}

			MobilePhoneController phone = new MobilePhoneController(notification.Body);
			// Sending a text from the phone view closes it.
			phone.OnSendText += phone.Close;

			UpdateView();
		}

		private void HandleDeleteClicked()
		{
			if (OnDeleted != null)
			{
				// Subscribers are told before the row is destroyed, while this element still
				// exists.
				OnDeleted(notification);
			}

			Destroy(gameObject);
		}
	}
}
