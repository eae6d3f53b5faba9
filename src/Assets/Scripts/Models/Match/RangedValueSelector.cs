/*
 * Maps integer inputs to values by upper boundaries: each added value covers inputs up to its
 * boundary. A lookup returns the value with the smallest boundary at or above the input.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Models.Match {
    public class RangedValueSelector<T> {
        private List<BoundedValue> Values = new List<BoundedValue>();

        public RangedValueSelector<T> AddValue(int max, T value) {
            Values.Add(new BoundedValue() {
                Boundary = max,
                Value = value
            });

            return this;
        }

        public T GetValue(int input) {
            var values = Values.OrderBy(v => v.Boundary);
            // With boundaries 10 and 20, input 10 gives the first value, 15 gives the second, and
            // 25 finds none, so default(T) is returned. OrderBy is stable, so among equal
            // boundaries the earlier-added value wins.
            var value = values.FirstOrDefault(v => v.Boundary >= input);

            if (value != null) {
                return value.Value;
            }

            return default(T);
        }

        private class BoundedValue {
            public int Boundary;
            public T Value;
        }
    }
}
