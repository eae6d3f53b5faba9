/*
 * Posts occasional banter notifications about the user's teammates. The constructor gathers banter
 * texts whose titles don't match a stored banter notification, so texts already posted are left
 * out. HandleDayOccured counts days and, after a cool-down, rolls for a message. On a hit it posts
 * the message to the save's notifications and removes its text from the pool.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Notifications;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Models.Suggestors
{
    public class BanterSuggestor : GenericSingleton<BanterSuggestor>
    {
        private const int BANTER_RANGE = 10;
        private const int BANTER_MAX = 150;

        /// <summary>
        /// Read when this singleton is created, so it refers to the save data instance that existed
        /// at that moment.
        /// </summary>
        private SaveGameData save = GenericSingleton<SaveGameData>.Instance;
        private List<GameText> banterList;
        private int daysSinceLastBanter;
        private int nextAllowedBanterDay;

        public BanterSuggestor()
        {
            var usedBanter = save.Notifications.AllModels.Where(x => x.Type == NotificationType.Banter).ToList();

            banterList = GenericSingleton<ContentGenerator>.Instance.GetGameText()
                .Where(x => x.Type == "banter" && !usedBanter.Exists(n => n.Title == x.Title)).ToList();

            // The counter starts at 0, so the first roll can happen on the second call.
            nextAllowedBanterDay = 2;
        }

        public void HandleDayOccured()
        {
            daysSinceLastBanter++;

            if (daysSinceLastBanter >= nextAllowedBanterDay && banterList.Count() > 0)
            {
                var value = UnityEngine.Random.Range(0, BANTER_MAX);
                var random = UnityEngine.Random.Range(0, BANTER_MAX);
                int min = UnityEngine.Mathf.Clamp(value - BANTER_RANGE, 0, value);
                int max = UnityEngine.Mathf.Clamp(value + BANTER_RANGE, value, BANTER_MAX);
                // Both rolls run from 0 to 149 and hit when within 10 of each other; a value of 50
                // gives 40 to 60, which is 21 of 150 outcomes.
                bool isBanter = random >= min && random <= max;

                if (isBanter)
                {
                    // Picks from teammates other than the user's own player.
                    var player = save.User.Team.Players.Where(x => x != save.User.Player).Random();
                    var text = banterList.Random();
                    var body = text.Body.Replace("PLAYER_NAME", player.FirstName);
                    // Removed from the pool so the same text is not posted twice; after a reload,
                    // the stored notification's title keeps it out.
                    banterList.Remove(text);

                    save.Notifications.Add(new Notification()
                    {
                        Type = NotificationType.Banter,
                        CreatedDate = DateTime.Now,
                        Body = body,
                        Title = text.Title
                    });

                    daysSinceLastBanter = 0;
                    // The next gap is 4 to 11 days, since the integer max is excluded.
                    nextAllowedBanterDay = UnityEngine.Random.Range(4, 12);
                }
            }
        }
    }
}
