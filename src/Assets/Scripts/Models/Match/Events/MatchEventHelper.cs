/*
 * Extension method that walks ParentEvent links, starting with the event itself, to the first
 * event of the given type. If none matches, the walk reaches null and throws
 * NullReferenceException.
 */
using System;

namespace Assets.Scripts.Models.Match.Events
{
    static class MatchEventHelper
    {
        public static MatchEvent GetAncestor(this MatchEvent evt, String evtType)
        {
            MatchEvent ancestor = evt;
            while (ancestor.EventType != evtType)
                ancestor = ancestor.ParentEvent;

            return ancestor;
        }
    }
}
