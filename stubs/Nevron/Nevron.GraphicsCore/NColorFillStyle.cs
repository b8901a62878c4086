// Stand-in for Nevron's solid color fill.
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public class NColorFillStyle : NFillStyle
    {
        public NColorFillStyle(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        public override object Clone() => new NColorFillStyle(Color);

        public override NArgbColor GetPrimaryColor() => new NArgbColor(Color);

        public override void Fill(Graphics graphics, RectangleF rectangle)
        {
            if (Color.A == 0)
            {
                return;
            }
            using (var brush = new SolidBrush(Color))
            {
                graphics.FillRectangle(brush, rectangle);
            }
        }
    }
}
