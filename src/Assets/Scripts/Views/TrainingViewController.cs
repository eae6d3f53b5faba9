/*
 * Builds the training screen from config. For each key in UpgradeConfig.Coaches it clones the
 * view's template element into the template's parent and sets it up with that key, then hides the
 * template itself. A refresh request from any one element refreshes every element, so all the
 * coach entries update together. The close button simply closes the view.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.ViewComponents.Training;
using Assets.Scripts.Config;

namespace Assets.Scripts.Views
{
	public class TrainingViewController : BaseViewController<TrainingView>
    {
        private const string FIRST_TRAINING_SESSION_KEY = "first_training_session";
        protected override string ViewResourcePath { get { return "TrainingView"; } }

        private List<TrainingElement> coaches;

        public TrainingViewController()
        {
            coaches = new List<TrainingElement>();
            View.close.onClick.AddListener(Close);

            // Create all the coach elements
            foreach(string key in UpgradeConfig.Coaches.Keys)
            {
                TrainingElement trainingElement = UnityEngine.Object.Instantiate(View.trainingElementTemplate);
                trainingElement.transform.SetParent(View.trainingElementTemplate.transform.parent, false);
                trainingElement.SetUp(key);
                coaches.Add(trainingElement);
                // The lambda reads the coaches list only when it fires, so it also reaches
                // elements added after this one.
                trainingElement.OnRefreshTriggered += ()=> 
                {
                    foreach(TrainingElement te in coaches)
                    {
                        te.Refresh();
                    }
                };
            }
            
            // Don't display the template
            View.trainingElementTemplate.gameObject.SetActive(false);
        }
    }
}
