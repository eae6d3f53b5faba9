/*
 * Refresh shows this button only while the rewarded-video placement is ready in Unity Ads. A click
 * creates a VideoRewardController with "calendar" and shows the video.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Assets.Scripts.Views;

namespace Assets.Scripts.ViewComponents
{
	[RequireComponent(typeof(Button))]
	public class VideoRewardView : MonoBehaviour
	{
		public const string REWARDED_VIDEO_PLACEMENT = "rewardedVideo";

		private void Awake()
		{
			GetComponent<Button>().onClick.AddListener(HandleClicked);
		}

		public static bool IsRewardAdvertAvailable()
		{
			return Advertisement.IsReady(REWARDED_VIDEO_PLACEMENT);
		}

		public void Refresh()
		{
			gameObject.SetActive(IsRewardAdvertAvailable());
		}

		private void HandleClicked()
		{
			var controller = new VideoRewardController("calendar");
			controller.ShowVideo();
		}
	}
}
