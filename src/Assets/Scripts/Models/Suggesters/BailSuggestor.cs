/*
 * Decides once, in the constructor, whether a bail happens, and if so builds it from a random late
 * or early reason text. The result, possibly null, is stored and passed to onComplete before the
 * constructor returns.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using System.Linq;

namespace Assets.Scripts.Models.Suggesters
{
    public class BailSuggestor
    {
        private const int BAIL_RANGE = 10;
        private const int BAIL_MAX = 250;
        private const int MIN_BAIL_TIME = 25;
        private const int MAX_BAIL_TIME = 75;

        public BailSuggestor(System.Action<Bail> onComplete)
        {
            Bail = null;

            var value = UnityEngine.Random.Range(0, BAIL_MAX);
            var random = UnityEngine.Random.Range(0, BAIL_MAX);

            int min = UnityEngine.Mathf.Clamp(value - BAIL_RANGE, 0, value);
            int max = UnityEngine.Mathf.Clamp(value + BAIL_RANGE, value, BAIL_MAX);
            // Both rolls run from 0 to 249, and a bail happens when the second lands within 10 of
            // the first; a value of 100 gives 90 to 110, which is 21 of 250 outcomes.
            bool shouldBail = random >= min && random <= max;
            if (shouldBail)
            {
                // An integer range, so the result is 0 or 1, where 1 means late.
                float isLateRandom = UnityEngine.Random.Range(0, 2);
                var texts = GenericSingleton<ContentGenerator>.Instance.GetGameText();
                var reason = isLateRandom == 1
                         ? texts.Where(text => text.Type == "bail_late").Random()
                         : texts.Where(text => text.Type == "bail_early").Random();

                // Time runs from 25 to 74, since the integer max is excluded.
                Bail = new Bail
                {
                    Reason = reason,
                    IsLate = isLateRandom == 1,
                    Time = UnityEngine.Random.Range(MIN_BAIL_TIME, MAX_BAIL_TIME)
                };
            }

            onComplete(Bail);
        }

        public Bail Bail { get; private set; }
    }
}
