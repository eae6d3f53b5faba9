namespace Assets.Scripts.Models
{
    /// <summary>
    /// None is listed first, so it is the default value of an unset field.
    /// </summary>
    public enum PlayerTemplateType
    {
        None,
        Normal,
        Striker,
        Midfielder,
        Defender,
        GoalKeeper,
        Dribbler,
        PlayMaker,
        MidfieldGeneral
    }
}
