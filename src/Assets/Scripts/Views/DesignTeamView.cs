/*
 * Holds the team designer's colour pickers, name text and input, buttons and two portraits for
 * DesignTeamViewController to set up and read; it has no behaviour itself.
 */
using Assets.Scripts.Models;

namespace Assets.Scripts.Views
{
	using UnityEngine.UI;
	using ViewComponents;

	public class DesignTeamView : BaseView
	{
		public ColorPicker homeColorPicker;
		public ColorPicker awayColorPicker;
		public Text teamName;
		public Button close;
		public Button next;
        public Button randomName;
		public InputField teamInput;

        public PlayerPortraitView homePortrait;
        public PlayerPortraitView awayPortrait;
	}
}
