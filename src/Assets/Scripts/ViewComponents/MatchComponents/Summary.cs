using System;
using Assets.Scripts.Models.Match.Events;
using UnityEngine;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public class Summary
    {
        public SummaryType Type { get; set; }

        /// <summary>
        /// '|' separates lines that the text summariser shows in sequence.
        /// </summary>
        public string Text { get; set; }

        public float Delay { get; set; } // How long to wait before marking everything as completed "off the back" of this event

        public MatchEvent Event { get; set; }

        public Color Color { get; set; }
    }
}
