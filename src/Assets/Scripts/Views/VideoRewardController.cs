using Assets.Scripts.Config;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Events;
using Assets.Scripts.ViewComponents;
using UnityEngine.Advertisements;

namespace Assets.Scripts.Views
{
	public class VideoRewardController
	{
		private readonly string placement;

		public VideoRewardController(string placement)
		{
			this.placement = placement;
		}

		public void ShowVideo()
		{
			var options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show(VideoRewardView.REWARDED_VIDEO_PLACEMENT, options);
		}

		private void HandleShowResult(ShowResult result)
		{
			if (result == ShowResult.Finished)
			{
				SaveGameData.Instance.User.AddCoins(GameConstants.VIDEO_REWARD, "video-reward-" + this.placement);

				if (GameEvents.OnRewardAdWatched != null)
				{
					GameEvents.OnRewardAdWatched();
				}

				new CurrencyRewardController();
			}
		}
	}
}
