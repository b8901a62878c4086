/*
 * Holds the float bounds that FloatValueConverter reads from a property when it checks edited
 * text.
 */
using System;

namespace ElreVio.InputOutputModule
{
	[AttributeUsage(AttributeTargets.Property)]
	sealed class FloatRangeAttribute : Attribute
    {
        public float MinValue { get; set; }
        public float MaxValue { get; set; }
    }
}
