/*
 * Init takes a match, and events and ticks feed it. RequestSummary returns a Summary, and
 * OnSummaryCreated passes one along with a flag.
 */
using System;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public interface ISummariser
    {
        event Action<Summary, bool> OnSummaryCreated;

        void Init(MatchModel match);

        void HandleMatchEvent(MatchEvent evt);

        void HandleMatchTick();

        bool CanSummarise();

        Summary RequestSummary();
    }
}
