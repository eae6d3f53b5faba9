/*
 * Holds the close button and the template that TrainingViewController clones once for each coach.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.ViewComponents.Training;

namespace Assets.Scripts.Views
{
    public class TrainingView : BaseView
    {
        public Button close;
        public TrainingElement trainingElementTemplate;
    }
}
