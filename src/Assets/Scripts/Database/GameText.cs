/*
 * Row type for a piece of game text with a title, a body and a type string.
 */
using System;

namespace Assets.Scripts.Database
{
	public class GameText
	{
		public GameText ()
		{
		}

        public string Title { get; set; }
        public string Body { get; set; }
        public string Type { get; set; }
	}
}
