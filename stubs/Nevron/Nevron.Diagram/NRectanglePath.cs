// Stand-in for Nevron's rectangle primitive.
using System;
using System.Drawing;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NRectanglePath : NPrimitiveModel
    {
        public NRectanglePath(float x, float y, float width, float height)
        {
            _bounds = new NRectangleF(x, y, width, height);
        }

        protected override void PaintPrimitive(Graphics graphics, NFillStyle fill, NStrokeStyle stroke)
        {
            fill?.Fill(graphics, Bounds.ToRectangleF());
            if (stroke != null && stroke.Color.A > 0)
            {
                using (var pen = stroke.CreatePen())
                {
                    graphics.DrawRectangle(pen, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
                }
            }
        }
    }
}
