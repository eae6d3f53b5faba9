/*
 * Lets the user preview random nicknames for a player and keep one. The chosen name is held in a
 * pending field. It is written to the player only when Next is clicked, so Close leaves the
 * player's nickname unchanged.
 */
namespace Assets.Scripts.Views
{
    using Models;
    using Helpers;

    public class NicknameViewController : BaseViewController<NicknameView>
    {
        private Player model;
        private string newNickname;

        public NicknameViewController(Player player)
        {
            View.close.onClick.AddListener(Close);
            View.next.onClick.AddListener(HandleNextClicked);
            View.random.onClick.AddListener(HandleRandomClicked);

            // The pending nickname starts as the player's current one. Clicking Next without
            // rolling a new one reassigns the same value.
            newNickname = player.Nickname;

            // The nickname is always shown wrapped in single quotes, here and after each random
            // pick.
            View.nickname.text = "'" + newNickname + "'";
            View.first.text = player.FirstName;
            View.last.text = player.LastName;

            model = player;
        }

        private void HandleNextClicked()
        {
            model.Nickname = newNickname;
            Close();
        }

        private void HandleRandomClicked()
        {
            // Only the pending value and the label change here; the player model is not touched
            // until HandleNextClicked.
            newNickname = GenericSingleton<PlayerCreator>.Instance.ChooseNickname(model);
            View.nickname.text = "'" + newNickname + "'";
        }

        protected override string ViewResourcePath {
            get { return "NicknameView"; }
        }
    }
}
