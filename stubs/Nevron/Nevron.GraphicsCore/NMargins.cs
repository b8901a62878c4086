// Stand-in for Nevron's margins.
using System;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public struct NMargins
    {
        public NMargins(float left, float right, float top, float bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public float Left { get; }

        public float Right { get; }

        public float Top { get; }

        public float Bottom { get; }
    }
}
