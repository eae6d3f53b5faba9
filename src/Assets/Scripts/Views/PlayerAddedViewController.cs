/*
 * Shows the card of a newly signed player and records the signing as a notification. Each time the
 * controller is built, it picks a random "player_signed" game text, fills in the player's first
 * name and adds a Player notification to the save data. Building it twice adds two notifications.
 */
using System.Linq;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Notifications;

namespace Assets.Scripts.Views
{
    public class PlayerAddedViewController : BaseViewController<PlayerAddedView>
    {
        public PlayerAddedViewController(Player player)
        {
            View.close.onClick.AddListener(Close);
            View.playerCard.SetUp(player);

            // All game texts are filtered by type, and then one is picked at random.
            var playerAddedMessages = GenericSingleton<Database.ContentGenerator>.Instance.GetGameText()
                                             .Where(x => x.Type == "player_signed");
            var message = CollectionRandomizer.Random(playerAddedMessages);
            // Only the PLAYER_NAME placeholder is replaced, and only with the first name. For
            // example, "PLAYER_NAME has joined" becomes "Alex has joined" for first name Alex.
            var body = message.Body.Replace("PLAYER_NAME", player.FirstName);

            // The notification is timestamped with the local time when it is created and linked to
            // the player as its primary player.
            var notification = new Notification
            {
                Body = body,
                Title = message.Title,
                PrimaryPlayer = player,
                CreatedDate = System.DateTime.Now,
                Type = NotificationType.Player
            };

            GenericSingleton<SaveGameData>.Instance.Notifications.Add(notification, null);
        }

        protected override string ViewResourcePath {
            get {
                return "PlayerAddedView";
            }
        }
    }
}
