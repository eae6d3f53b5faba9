/*
 * Shows one match statistic as home and away values, with two bars each filled to that side's
 * share of the combined total. Call Setup first to colour the bars and set a suffix such as "%".
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public class MatchStatView : MonoBehaviour
    {
        [SerializeField]
        private Image homeBar;
        [SerializeField]
        private Image awayBar;
        [SerializeField]
        private Text homeValueText;
        [SerializeField]
        private Text awayValueText;
        private float max;
        private string valueSuffix;


        public void Setup(Color home, Color away, string valueSuffix = "")
        {
            homeBar.color = home;
            awayBar.color = away;
            this.valueSuffix = valueSuffix;
        }

        public void SetValues(float home, float away)
        {
            
            homeValueText.text = Mathf.RoundToInt(home) + valueSuffix;
            awayValueText.text = Mathf.RoundToInt(away) + valueSuffix;
            var total = home + away;

            // With both values at zero the bars split evenly; otherwise, for example, 3 and 1 fill
            // 0.75 and 0.25. The text shows rounded values while the bars use the unrounded ones.
            if (total == 0)
            {
                homeBar.fillAmount = awayBar.fillAmount = 0.5f;
            }
            else
            {
                homeBar.fillAmount = home / total;
                awayBar.fillAmount = away / total;
            }
        }

    }
}
