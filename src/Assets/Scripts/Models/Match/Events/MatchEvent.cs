using Assets.Scripts.Models.Match.Events;
using System;

namespace Assets.Scripts.Models.Match.Events
{
    /// <summary>
    /// Mutable after construction: the match model fills in player, time and args as the event
    /// moves through a tick.
    /// </summary>
    public class MatchEvent
    {
        /// <summary>
        /// This represents an event that's occurring in the match 
        /// i.e. player1, kicks ball to other player
        /// or  player 2 does a SICK wheelie
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="args"></param>
        public MatchEvent(String eventType, MatchPlayer primaryPlayer = null, MatchEvent parentEvent = null, Object args = null)
        {
            this.PrimaryPlayer = primaryPlayer;
            this.EventType = eventType;
            this.ParentEvent = parentEvent;
            this.Args = args;
        }

        public String EventType { get; private set; }
        public MatchPlayer PrimaryPlayer { get; private set; }
        /// <summary>
        /// Stays 0 until SetTime is called, which happens after the event is processed.
        /// </summary>
        public int Time { get; private set; }
        public Object Args { get; private set; }
        public MatchEvent ParentEvent { get; private set; }

        public void SetPrimaryPlayer(MatchPlayer player)
        {
            PrimaryPlayer = player;
        }

        public void SetTime(int time)
        {
            Time = time;
        }

        public void SetArgs(object args)
        {
            Args = args;
        }
    }

    /// <summary>
    /// Filled in by MatchEventProcessor; Success only has meaning once HasBeenProcessed is true.
    /// </summary>
    class ProcessableMatchEventArgs 
    {
        public bool HasBeenProcessed { get; private set; }
        public float Difficulty { get; private set; }
        public float Quality { get; private set; }

        /// <summary>
        /// A tie counts as success, e.g. quality 40 against difficulty 40.
        /// </summary>
        public bool Success { get { return Quality >= Difficulty; } }

        public void NotifyProcessResults(float difficulty, float quality)
        {
            HasBeenProcessed = true;
            Difficulty = difficulty;
            Quality = quality;
        }
    }

    /// <summary>
    /// This is a base class recommended for carrying args
    /// i.e. you're going to make an injury event args = new InjuryArgs({Injured = myGuy});
    /// </summary>
    public class CallbackEventArgs
    {
        /// <summary>
        /// Invoked with the event itself when the match runs the event.
        /// </summary>
        public Action<MatchEvent> Callback { get; set; }
    }

    public class SubEventArgs : CallbackEventArgs
    {
        public MatchPlayer ComingOn { get; set; }
        public MatchPlayer ComingOff { get; set; }
    }

    public class MatchEventFeedItem
    {
        /// <summary>
        /// Represents a piece of Text that will display in the text feed.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="creator"></param>
        public MatchEventFeedItem(string text, MatchEvent creator)
        {
            Text = text;
            Creator = creator;
        }
        public MatchEvent Creator { get; private set; }
        public string Text { get; private set; }
        /// <summary>
        /// Reads through Creator, so Creator must not be null.
        /// </summary>
        public String Type { get { return Creator.EventType; } }
    }
}
