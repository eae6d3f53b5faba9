/*
 * Builds an injury notification that names the player, the injury and its remaining days.
 * CreatedDate comes from the system clock via DateTime.Now, and read defaults to false so the
 * message starts unread.
 */
using Assets.Scripts.Notifications;
using System;

namespace Assets.Scripts.Models.Notifications
{
    public static class NotificationsCreator
    {
        public static Notification GetInjury(InjuryModel injury, Player player, bool read = false)
        {
            return new Notification
            {
                Type = NotificationType.Injury,
                CreatedDate = DateTime.Now,
                Title = "News from medical staff",
                Body = "From: Head Of Medical Team,\n\n" +
                       "Not good gaffe, " + player.FirstName + " has been injured due to:\n\n" + injury.Name + "\n\n" +
                       "And looks to be out for around " + injury.DaysLeft + " days.\n\n" +
                       "We will try our best to get him fit before that.\n\n",
                HasBeenRead = read
            };
        }
    }
}
