// Stand-in for Nevron's content alignment: a point of a box in percent from its center (-50..50).
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public struct NContentAlignment
    {
        public NContentAlignment(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; }

        public float Y { get; }
    }
}
