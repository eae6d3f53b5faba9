/*
 * A competition with a read-only nullable ID and an Update step.
 */
namespace Assets.Scripts.Models.Competition
{
    public interface ICompetition
    {
        int? ID { get; }

        void Update();
    }
}
