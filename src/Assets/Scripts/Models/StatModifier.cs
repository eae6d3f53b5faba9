/*
 * Integer transforms for stat values behind one abstract Modify method; the subclasses add a fixed
 * amount, multiply by a factor, or clamp to a Min..Max range.
 */
using UnityEngine;

namespace Assets.Scripts.Models
{
    public abstract class StatModifier
    {
        public abstract int Modify(int inputValue);
    }

    public class AddValueModifier : StatModifier
    {
        public int AddValue { get; private set; }
        public override int Modify(int inputValue)
        {
            return inputValue + AddValue;
        }
    }

    public class MultiplyValueModifier : StatModifier
    {
        public int MultiplyValue { get; private set; }
        public override int Modify(int inputValue)
        {
            return inputValue * MultiplyValue;
        }
    }

    public class ClampValueModifier : StatModifier
    {
        public int Min { get; private set; }
        public int Max { get; private set; }
        public override int Modify(int inputValue)
        {
            // With Min 0 and Max 10, an input of 15 becomes 10 and -3 becomes 0.
            return Mathf.Clamp(inputValue, Min, Max);
        }
    }
}
