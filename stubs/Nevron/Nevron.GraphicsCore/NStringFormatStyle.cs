// Stand-in for Nevron's string format of a text style.
using System;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public class NStringFormatStyle
    {
        public VertAlign VertAlign { get; set; } = VertAlign.Center;
    }
}
