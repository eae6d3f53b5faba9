/*
 * Test helper that, on each button click, samples RandomUtils.BellCurveRandom numberOfValues times
 * and logs how often each integer in min..max came up, which shows the shape of the distribution.
 */
using Assets.Scripts.Database;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Helpers;

namespace Assets.Scripts.Tests
{
    public class MathTester : MonoBehaviour
    {
        [Header("Bell curve")]
        public Button bellCurveRandomButton;
        public int min = 18;
        public int max = 39;
        public int numberOfValues = 500;
        public float magnitude = 1f;

        void Start()
        {  
            bellCurveRandomButton.onClick.AddListener(BellCurveRandom);
        }

        private void BellCurveRandom()
        {
            // One counter per integer in the inclusive range; 18..39 needs 22 slots. The index
            // value - min maps 18 to 0 and 39 to 21.
            int[] amounts = new int[max - min + 1];

            for(int i = 0; i < numberOfValues; i++)
            {
                int value = RandomUtils.BellCurveRandom(min, max, magnitude);
                amounts[value - min]++;
            }

            Debug.Log("Distribution is as follows");

            for(int i = 0; i < amounts.Length; i++)
            {
                int value = i + min;
                Debug.Log(value + ": " + amounts[i]); 
            }
        }
    }
}
