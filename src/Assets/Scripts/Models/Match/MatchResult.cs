namespace Assets.Scripts.Models.Match
{
    /// <summary>
    /// Reordering members changes their underlying int values.
    /// </summary>
    public enum MatchResult
    {
        HomeWin,
        AwayWin,
        Draw
    }
}
