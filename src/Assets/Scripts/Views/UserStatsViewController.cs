using System.Linq;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models;

namespace Assets.Scripts.Views {
    public class UserStatsViewController : BaseViewController<UserStatsView> {

        public UserStatsViewController(Team team) {
            View.close.onClick.AddListener(Close);

            var save = SaveGameData.Instance;
            var stats = save.TeamStats.AllModels.FirstOrDefault(s => s.Team == team);

            View.teamName.text = team.Name;
            View.played.text = stats.Played.ToString();
            View.won.text = stats.Won.ToString();
            View.drawn.text = stats.Drawn.ToString();
            View.lost.text = stats.Lost.ToString();
            View.scored.text = stats.Scored.ToString();
            View.conceded.text = stats.Conceded.ToString();
            View.banter.text = stats.Banter.ToString();

            View.coins.text = save.User.Coins.ToString();
            View.totalCoinsEarned.text = save.User.TotalCoinsEarned.ToString();
        }

        protected override string ViewResourcePath {
            get {
                return "UserStatsView";
            }
        }
    }
}
