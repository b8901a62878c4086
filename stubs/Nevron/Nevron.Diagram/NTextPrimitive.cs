// Stand-in for Nevron's text primitive: a text centered in its box.
using System;
using System.Drawing;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NTextPrimitive : NPrimitiveModel
    {
        public NTextPrimitive(string text, float x, float y, float width, float height)
        {
            Text = text;
            _bounds = new NRectangleF(x, y, width, height);
        }

        public string Text { get; set; }

        protected override void PaintPrimitive(Graphics graphics, NFillStyle fill, NStrokeStyle stroke)
        {
            var textStyle = GetEffective(style => style.TextStyle) ?? new NTextStyle();
            using (var font = textStyle.FontStyle.CreateFont())
            using (var brush = new SolidBrush(textStyle.Color))
            {
                graphics.DrawString(Text, font, brush, Bounds.ToRectangleF(),
                    new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
            }
        }
    }
}
