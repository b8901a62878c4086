// Stand-in for Nevron's known colors.
using System.Drawing;

namespace Nevron.GraphicsCore
{
    public static class KnownArgbColorValue
    {
        public static readonly Color Transparent = Color.Transparent;
    }
}
