/*
 * Plays a goal celebration on a banner object. It picks a random shout from goalText, flashes the
 * banner and its text between two colours, then hides the banner. The class is not a component, so
 * the coroutine runs on the banner's Image.
 */
using Assets.Scripts.Helpers;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.MatchComponents
{ 
    class GoalAnimationController
    {
        private static string[] goalText = new string[] { "GOAL!!!!", "GOOOOOOOALLL!", "GOAL GOAL GOAL!", "GOAL! *crazy commentator shouting*", "Goooooooooooooooal!", "AND ITS IN! GOAL!", "GOAL!!!!!!!!!!!", "GOAL" };

        private const float FLASH_INTERVAL = 0.3f;
        private const float DURATION = 3f;

        public static void Animate(GameObject root, Color primary, Color secondary)
        {
            Image image = root.GetComponent<Image>();
            Text text = root.GetComponentInChildren<Text>();
            image.gameObject.SetActive(true);
            // StartCoroutine needs an active, enabled component, so the animation starts only if
            // the banner is really active in the hierarchy.
            if (image.isActiveAndEnabled)
            {
                image.StartCoroutine(Animate(image, text, primary, secondary));
            }
        }

        private static IEnumerator Animate( Image image, Text text, Color primary, Color secondary)
        {
            text.text = CollectionRandomizer.Random(goalText);
            bool swap = true;
            float durationRemaining = DURATION;

            while( durationRemaining > 0)
            {
                // swap starts true and flips before first use, so the first step shows the image
                // in secondary and the text in primary. Colours then alternate every 0.3 seconds
                // for about 3 seconds, roughly ten flashes.
                swap = !swap;
                
                image.color = swap ? primary : secondary;
                text.color = swap ? secondary : primary;

                yield return new WaitForSeconds(FLASH_INTERVAL);
                durationRemaining -= FLASH_INTERVAL;
            }

            image.gameObject.SetActive(false);
        }
    }
}
