using UnityEngine.UI;

namespace Assets.Scripts.Views {
    public class UserStatsView : CloseableView {
        public Text teamName;
        public Text played, won, drawn, lost, scored, conceded, banter;
        public Text coins, totalCoinsEarned;
    }
}
