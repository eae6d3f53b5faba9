/*
 * Shows the challenges for the next reward player and grants that player once all are complete.
 * RewardHelper supplies the challenges and the player as a key/value pair. After a grant, the
 * level is raised and the screen is rebuilt from the next pair.
 */
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.ViewComponents;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class PlayerRewardViewController : BaseViewController<PlayerRewardView>
    {
        private Player playerReward;

        public PlayerRewardViewController()
        {
            var reward = RewardHelper.GetReward();

            View.close.onClick.AddListener(Close);
            View.reward.onClick.AddListener(HandleRewardPlayer);
            this.SetupChallenges(reward.Key, reward.Value);
        }

        private void SetupChallenges(Challenge[] challenges, Player toAward)
        {
            // A null array means nothing is left to earn. The reward button is disabled, and
            // playerReward keeps its previous value.
            if (challenges == null)
            {
                
                View.subtitle.text = "All Challenges Complete, Well Done!";
                View.reward.interactable = false;
                return;
            }

            this.playerReward = toAward;
            var rewardable = true;

            foreach (var challenge in challenges)
            {
                var element = MonoBehaviour.Instantiate(View.challengePrefab);
                element.transform.SetParent(View.challenegesContainer, false);
                element.SetUp(challenge);

                if (!challenge.Complete)
                    rewardable = false;
            }

            // Enabled only if every challenge is Complete; an empty array leaves the button
            // enabled.
            View.reward.interactable = rewardable;
        }

        /// <summary>
        /// Adds the player to the user's team and the save, saves, and shows the added screen. It
        /// then removes the old challenge elements before building the next level's set.
        /// </summary>
        private void HandleRewardPlayer()
        {
            SaveGameData.Instance.User.Team.AddPlayer(this.playerReward);
            SaveGameData.Instance.AddModel(this.playerReward);
            SaveGameData.Instance.Save();
            new PlayerAddedViewController(this.playerReward);
            var nextReward = RewardHelper.IncreaseRewardLevel();
            foreach (Transform child in View.challenegesContainer.transform)
            {
                MonoBehaviour.Destroy(child.gameObject);
            }
            SetupChallenges(nextReward.Key, nextReward.Value);
            
        }

        protected override string ViewResourcePath
        {
            get { return "PlayerRewardView"; }
        }
    }
}
