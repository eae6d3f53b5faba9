namespace Assets.Scripts.Models
{
    /// <summary>
    /// Reordering members changes their underlying int values.
    /// </summary>
    public enum Formation
    {
        Shaft,
        Turtle,
        LittleBoxBottom,
        BigBox,
        Diamond,
        LoneStricker,
        Y,
        Quarterback,
        LittleBoxTop,
        Sweeper
    }
}
