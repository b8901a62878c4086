/*
 * Serializable holder of a minimum and a maximum as untyped objects, set once in the constructor.
 */
using System;

namespace ElreVio.Visualization
{
    [Serializable]
    internal sealed class ValueRange
    {
        readonly Object _min;
        readonly Object _max;
        public ValueRange(Object min, Object max)
        {
            _min = min;
            _max = max;
        }
    }
}
