namespace Assets.Scripts.Models.Match
{
    /// <summary>
    /// Values are implicit, so inserting a member renumbers those after it.
    /// </summary>
    public enum Possession
    {
        Home,
        Away,
        Loose
    }
}
