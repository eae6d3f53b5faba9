namespace Assets.Scripts.Notifications
{
    public enum NotificationType
    {
        /// <summary>
        /// Info is listed first, so it is the default value.
        /// </summary>
        Info,
        Injury,
        Banter,
        Brand,
        MatchReport,
        Player
    }
}
