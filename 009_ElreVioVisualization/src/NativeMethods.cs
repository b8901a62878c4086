using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using Nevron.GraphicsCore;

namespace ElreVio.Visualization
{
    /// <summary>Styles of an element's hover copy and the device form of a text list.</summary>
    internal static class NativeMethods
    {
        internal static readonly NFillStyle HoveredFillRectangle = new NColorFillStyle(Color.FromArgb(64, Color.RoyalBlue));

        internal static readonly Color HoveredTextColor = Color.RoyalBlue;

        internal static readonly NStrokeStyle EmptyStroke = new NStrokeStyle(0, Color.Transparent);

        /// <summary>The texts in the code page, each ended by a zero byte.</summary>
        internal static byte[] StringsToBytes(IEnumerable<string> strings, Encoding encoding) =>
            strings.SelectMany(text => encoding.GetBytes(text ?? string.Empty).Concat(new byte[] { 0 })).ToArray();
    }
}
