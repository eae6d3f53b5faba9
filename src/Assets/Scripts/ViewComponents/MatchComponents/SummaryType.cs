/*
 * The nine kinds of match summary, from action areas to team observations.
 */
namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public enum SummaryType
    {
        ActionAreasSummary,
        BanterSummary,
        GameStyleSummary,
        GoalSummary,
        MatchBalanceSummary,
        MatchEventSummary,
        PlayerObservationSummary,
        PlayerPerformanceSummary,
        TeamObservationSummary
    }
}
