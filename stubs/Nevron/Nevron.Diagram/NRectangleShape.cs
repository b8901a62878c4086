// Stand-in for Nevron's rectangle shape.
using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NRectangleShape : NCompositeShape
    {
        public NRectangleShape(NRectangleF bounds)
        {
            Primitives.AddChild(new NRectanglePath(bounds.X, bounds.Y, bounds.Width, bounds.Height));
            UpdateModelBounds();
        }
    }
}
