// Stand-in for Nevron's label of a shape: a text painted under or in its shape.
using System;
using System.Drawing;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NLabel : NStyleableElement
    {
        public NLabel()
        {
        }

        public NLabel(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        /// <summary>The shape the label belongs to.</summary>
        public NModel Shape => (ParentNode as NDiagramElement)?.ParentNode as NModel;

        public override void Paint(NPaintContext context)
        {
            if (Shape == null || string.IsNullOrEmpty(Text))
            {
                return;
            }
            var bounds = Shape.Bounds;
            using (var font = new Font(FontFamily.GenericSansSerif, 9))
            {
                context.Graphics.DrawString(Text, font, Brushes.Black, new RectangleF(bounds.X, bounds.Bottom, bounds.Width, 20),
                    new StringFormat { Alignment = StringAlignment.Center });
            }
        }
    }
}
