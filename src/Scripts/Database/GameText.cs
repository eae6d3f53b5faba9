using System;

namespace Assets.Scripts.Database
{
	public class GameText
	{
		public GameText ()
		{
		}

        public string Title { get; private set; }
        public string Body { get; private set; }
        public string Type { get; private set; }
	}
}
