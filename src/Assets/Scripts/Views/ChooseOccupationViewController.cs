/*
 * A panel that lists occupation names as buttons. On Start it fetches the occupations from
 * ContentGenerator and instantiates one list item per name under content. Each button raises
 * OccupationSelected with its name, then hides the panel. Open only reactivates the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;

namespace Assets.Scripts.Views
{
    public class ChooseOccupationViewController : MonoBehaviour
    {
        [SerializeField]
        private GameObject occupationListItemPrefab;
        [SerializeField]
        private RectTransform content;

        private List<string> occupations;
        public event Action<string> OccupationSelected;

        private void Start()
        {
            occupations =
                ContentGenerator.Instance.GetOccupations()
                    .Select(x => x.Name)
                    .ToList();

            for (int i = 0; i < occupations.Count; i++)
            {
                // This local is declared inside the loop body, so each click lambda captures its
                // own name rather than the shared index.
                var occupation = occupations[i];
                var occupationObj = Instantiate(occupationListItemPrefab);
                var button = occupationObj.GetComponent<Button>();
                button.onClick.AddListener(() => HandleOccupationButtonClicked(occupation));
                occupationObj.GetComponentInChildren<Text>().text = occupation;
                occupationObj.transform.SetParent(content, false);
            }
        }

        public void Open(string chosenOccupation = null)
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// The panel hides only when a handler is subscribed; with none, a click does nothing.
        /// </summary>
        private void HandleOccupationButtonClicked(string occupation)
        {
            if (OccupationSelected != null)
            {
                OccupationSelected(occupation);
                gameObject.SetActive(false);
            }
        }
    }
}
