/*
 * Stored message for the user, such as injury or banter news; Type sets its kind and HasBeenRead
 * tracks whether it has been read. BanterSuggestor matches stored banter by Title.
 */
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models;
using System;

namespace Assets.Scripts.Notifications
{
    public class Notification : IModel
    {
        public int? ID { get; set; }

        public DateTime CreatedDate { get; set; }

        public bool HasBeenRead { get; set; }

        public string Body { get; set; }

        public string Title { get; set; }

        public Player PrimaryPlayer { get; set; }

        public NotificationType Type { get; set; }
    }
}
