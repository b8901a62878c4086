// Stand-in for Nevron's text style: its font and color.
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public class NTextStyle : ICloneable
    {
        public NTextStyle()
        {
        }

        public NTextStyle(NFontStyle fontStyle, Color color)
        {
            FontStyle = (NFontStyle)fontStyle.Clone();
            Color = color;
        }

        public NFontStyle FontStyle { get; set; } = new NFontStyle();

        public Color Color { get; set; } = Color.Black;

        public NFillStyle FillStyle { get; set; }

        public NStringFormatStyle StringFormatStyle { get; set; } = new NStringFormatStyle();

        /// <summary>
        /// Only the font and colour are copied in this stub; Nevron's clone copies the whole style.
        /// </summary>
        public object Clone() => new NTextStyle(FontStyle, Color);
    }
}
