/*
 * Displays a major trait's name and description and turns on the icon whose name the trait gives.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.ViewComponents.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents
{
    public class MajorTraitView : MonoBehaviour
    {
        [SerializeField]
        public Text titleText;
        [SerializeField]
        public Text descriptionText;
        [SerializeField]
        public IconController iconController;

        public void SetTrait( MajorTrait trait)
        {
            this.titleText.text = trait.Name;
            this.descriptionText.text = trait.Description;
            this.iconController.Activate(trait.IconName);
        }
    }
}
