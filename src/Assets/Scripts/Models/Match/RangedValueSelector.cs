using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Models.Match {
    public class RangedValueSelector<T> {
        private List<V> Values = new List<V>();

        public RangedValueSelector<T> AddValue(int max, T value) {
            Values.Add(new V() {
                Boundary = max,
                Value = value
            });

            return this;
        }

        public T GetValue(int input) {
            var values = Values.OrderBy(v => v.Boundary);
            var value = values.FirstOrDefault(v => v.Boundary >= input);

            if (value != null) {
                return value.Value;
            }

            return default(T);
        }

        private class V {
            public int Boundary;
            public T Value;
        }
    }
}
