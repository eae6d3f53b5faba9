/*
 * Switches on the icon whose element name matches the given name and can switch all icons off;
 * Activate never hides anything, so an icon that is already active stays active unless Clear runs
 * first.
 */
using UnityEngine;

namespace Assets.Scripts.ViewComponents.Common
{
    public class IconController : MonoBehaviour
    {
        public Models.IconElement[] icons;

        public void Activate(string iconName)
        {
            foreach(var element in icons)
            {
                if(element.name == iconName)
                {
                    element.icon.gameObject.SetActive(true);
                    // Stops at the first match, so if two elements share a name only the earlier
                    // one is shown.
                    break;
                }
            }
        }

        public void Clear()
        {
            foreach(var element in icons)
            {
                element.icon.gameObject.SetActive(false);
            }
        }
    }
}
