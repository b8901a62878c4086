/*
 * Holds the int bounds that Int32ValueConverter reads from a property to validate edited values.
 */
using System;

namespace ElreVio.InputOutputModule
{
	[AttributeUsage(AttributeTargets.Property)]
    sealed class Int32RangeAttribute : Attribute
    {
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
    }
}
