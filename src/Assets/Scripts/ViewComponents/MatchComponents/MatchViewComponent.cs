/*
 * Base class for match UI components. SetMatches stores the main match and any other matches
 * ticked alongside it, and Init, HandleMatchTick and HandleMatchEvent are empty hooks for
 * subclasses to override.
 */
using System;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using UnityEngine;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    [Serializable]
    public abstract class MatchViewComponent : MonoBehaviour
    {
        public MatchModel MainMatch { get; private set; }
        public MatchModel[] OtherMatches { get; private set; }

        public virtual void HandleMatchTick(int matchTime)
        {
        }

        public virtual void HandleMatchEvent(MatchEvent evt)
        {
        }

        public void SetMatches(MatchModel mainMatch, params MatchModel[] otherMatches)
        {
            MainMatch = mainMatch;
            // When only the main match is passed, params makes this an empty array rather than
            // null.
            OtherMatches = otherMatches;
        }

        public virtual void Init()
        {
        }
    }
}
