/*
 * Loads the main menu view. Clicking its calendar button raises OnCalender, so whoever listens
 * decides what the calendar action does.
 */
namespace Assets.Scripts.Views
{
    public class MainMenuController : BaseViewController<MainMenuView>
    {
        public event System.Action OnCalender;

        public MainMenuController()
        {          
            View.calender.onClick.AddListener(()=> {
                OnCalender();
            });
        }

        protected override string ViewResourcePath
        {
            get
            {
                return "MainMenu";
            }
        }
    }
}
