/*
 * Attribute applied to effect properties to record their declared integer minimum and maximum.
 */
using System;

namespace FenbeVio
{
    [AttributeUsage(AttributeTargets.Property)]
    public class IntRange : Attribute
    {
        int minValue;
        int maxValue;

        public IntRange(int MinValue, int MaxValue)
        {
            minValue = MinValue;
            maxValue = MaxValue;
        }
    }
}
