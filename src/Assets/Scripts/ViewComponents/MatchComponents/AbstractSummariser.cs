/*
 * Base for summarisers that watch one MatchModel, which Init stores, and turn it into Summary
 * objects. The event and tick hooks do nothing by default and CanSummarise returns true, so a
 * subclass overrides only what it needs, implements RequestSummary, and calls PushSummmary to
 * raise OnSummaryCreated.
 */
using System;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public abstract class AbstractSummariser : ISummariser
    {
        public event Action<Summary, bool> OnSummaryCreated;
        
        protected MatchModel match;

        public virtual void Init(MatchModel match)
        {
            this.match = match;
        }

        public virtual void HandleMatchEvent(MatchEvent evt)
        {
            //Default, do nothing!
        }

        protected void PushSummmary(Summary summary, bool important)
        {
            if (OnSummaryCreated != null)
            {
                OnSummaryCreated(summary, important);
            }
        }

        public virtual void HandleMatchTick()
        {
        }
        public virtual bool CanSummarise()
        {
            return true;
        }
        public abstract Summary RequestSummary();
    }
}
