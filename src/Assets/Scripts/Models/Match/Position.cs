namespace Assets.Scripts.Models.Match
{
    public enum Position
    {
        /// <summary>
        /// Values are set explicitly, so reordering the members keeps each number.
        /// </summary>
        Goalkeeper = 0,
        Defence = 1,
        Midfield = 2,
        Attack = 3,
        Goal = 4
    }
}
