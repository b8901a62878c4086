// Stand-in for Nevron's stroke style: the pen a shape is outlined with.
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public class NStrokeStyle : ICloneable
    {
        public NStrokeStyle(Color color) : this(1, color)
        {
        }

        public NStrokeStyle(float width, Color color)
        {
            Width = width;
            Color = color;
        }

        public float Width { get; set; }

        public Color Color { get; set; }

        public object Clone() => MemberwiseClone();

        public Pen CreatePen() => new Pen(Color, Width);
    }
}
