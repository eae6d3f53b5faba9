/*
 * Fills a container with one stat view for each stat named in visibleStats for the given player,
 * replacing whatever views were shown before.
 */
using System.Collections.Generic;
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.ViewComponents.TeamManagement
{
    public class StatViewController : MonoBehaviour
    {

        [SerializeField]
        private StatView statViewPrefab;

        [SerializeField]
        private RectTransform statsContainer;

        /// <summary>
        /// Once serialized, the inspector's values replace this default list.
        /// </summary>
        [SerializeField] 
        string[] visibleStats = {"Shooting", "Passing", "Dribbling", "Tackling", "Stamina", "Banter", "Goalkeeping"};

        public void SetPlayer(Player player)
        {
            EmptyContainer(statsContainer);

            List<StatModel> stats = player.Stats.GetStatByNames(visibleStats);
            
            foreach (var stat in stats)
            {
                var statView = Instantiate(statViewPrefab);
                statView.SetStatModel(stat);
                statView.transform.SetParent(statsContainer, false);
            }
        }

        void EmptyContainer(Transform parent)
        {
            foreach ( Transform child in parent )
            {
                // Destruction is deferred to the end of the frame, so enumerating the children
                // still works here and they stay in the container until then.
                DestroyObject ( child.gameObject );
            }
        }
        

    }
}
