using Assets.Scripts.Config;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Notifications;
using Assets.Scripts.Notifications;
using Assets.Scripts.Views.Mobile;
using System;
using System.Linq;

namespace Assets.Scripts.Models.Calendar
{
    /// <summary>
    /// Rolls for at most one random injury per team per call.
    /// </summary>
    public static class CalenderInjuryProcessor
    {
        private const int MAX_RANGE_VALUE = 2000;
        private const int RANGE_OFFSET = 0;

        public static void ProcessEndOfDay(Team team)
        {
            // Two independent draws from 0 to 1999, since Unity's int Range excludes the maximum.
            // They match with odds of 1 in 2000 per call.
            int probInjury = UnityEngine.Random.Range(0, MAX_RANGE_VALUE); //this is a % chance of an accumulated injury happening on this day
            int rndInjury = UnityEngine.Random.Range(RANGE_OFFSET, MAX_RANGE_VALUE + RANGE_OFFSET); //this is what represents the injury value

            if (probInjury == rndInjury)
            {
                //THIS PLAYER HAS BEEN INJURED! APPLY THERAPY!               
                Player selectedPlayer = team.Players.Where(x => x.IsEligible()).ToList().Random();

                // Nothing happens when no eligible player is picked.
                if (selectedPlayer != null)
                {
                    Injury newInjury = GenericSingleton<ContentGenerator>.Instance.GetInjuries().ToList().Random();
                    InjuryModel model = new InjuryModel();

                    float percentageDecreasePerLevel = UpgradeHelper.GetCurrentLevelBenefit(UpgradeConfig.Get("physio")) / 100f;
                    int adjustedInjuryLength = (int)Math.Round((newInjury.Length + (newInjury.Length * percentageDecreasePerLevel)));
                    // Rounded to whole days and never below one day.
                    model.DaysLeft = Math.Max(adjustedInjuryLength, 1);
                    model.Name = newInjury.Name;
                    model.PlayerID = selectedPlayer.ID;
                    // The injury is stored both in the save data and on the player.
                    GenericSingleton<SaveGameData>.Instance.Injuries.Add(model);
                    selectedPlayer.AddInjury(model);

                    //check if is user team that need to send a inbox notification
                    if (selectedPlayer.Team.IsUserTeam)
                    {
                        //create injury notification
                        Notification notification = NotificationsCreator.GetInjury(model, selectedPlayer, true);

                        //save the notification
                        GenericSingleton<SaveGameData>.Instance.Notifications.Add(notification);

                        //create new mobile handler
                        MobilePhoneController mobile = new MobilePhoneController(notification.Body);
                        // The phone closes itself once the text is sent.
                        mobile.OnSendText += mobile.Close;

                    }
                }
            }
        }
    }
}
