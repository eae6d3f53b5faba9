using Assets.Scripts.Models.Match.Events;

namespace Assets.Scripts.Models.Match.Observers
{
    /// <summary>
    /// Subclasses read match in their handlers, and it stays null until SetUp runs, so overrides of
    /// SetUp must call the base first.
    /// </summary>
    public abstract class MatchObserver
    {
        protected IMatch match;

        protected MatchObserver()
        {
        }

        public virtual void SetUp(IMatch match)
        {
            this.match = match;
        }

        /// <summary>
        /// The observer can handle events as it sees fit.
        /// </summary>
        /// <param name="evt"></param>
        public abstract void HandleMatchEvent(MatchEvent evt);

        /// <summary>
        /// Called by the Match at its discretion.
        /// </summary>
        public abstract void HandleMatchTick(int currentMatchTime);

        /// <summary>
        /// Performs any required handling when the match ends.
        /// </summary>
        public virtual void HandleMatchEnd()
        { }

        public virtual void HandleMatchControl()
        { UnlockMatch(); }

        protected void LockMatch()
        { }

        protected void UnlockMatch()
        { }
    }
}
