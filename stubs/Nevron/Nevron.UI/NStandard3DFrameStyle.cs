// Stand-in for Nevron's 3D frame style: its border style and four edge colours.
using System.Drawing;

namespace Nevron.UI
{
    public class NStandard3DFrameStyle
    {
        public NStandard3DFrameStyle(BorderStyle3D borderStyle, Color light, Color lightLight, Color dark, Color darkDark)
        {
            BorderStyle = borderStyle;
            Colors = new[] { light, lightLight, dark, darkDark };
        }

        public BorderStyle3D BorderStyle { get; }

        public Color[] Colors { get; }
    }
}
