namespace Assets.Scripts.Models.Match
{
    public interface IOutcome
    {
        int Max { get; }
    }
}
