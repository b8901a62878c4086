// Stand-in for Nevron's port at a point of its shape's bounds.
using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NRotatedBoundsPort : NPort
    {
        public NRotatedBoundsPort(NContentAlignment alignment)
        {
            Alignment = alignment;
        }

        public NContentAlignment Alignment { get; }

        public override NPointF Location
        {
            get
            {
                var bounds = Shape.Bounds;
                return new NPointF(bounds.Center.X + bounds.Width * Alignment.X / 100, bounds.Center.Y + bounds.Height * Alignment.Y / 100);
            }
        }
    }
}
