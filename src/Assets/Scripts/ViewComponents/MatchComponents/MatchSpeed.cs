/*
 * Match playback speeds: stopped, normal and fast.
 */
namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public enum MatchSpeed
    {
        Stop,
        Normal,
        Fast
    }
}
