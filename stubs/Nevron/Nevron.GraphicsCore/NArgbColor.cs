// Stand-in for Nevron's color.
using System.Drawing;

namespace Nevron.GraphicsCore
{
    public struct NArgbColor
    {
        private readonly Color _color;

        public NArgbColor(Color color)
        {
            _color = color;
        }

        public Color ToColor() => _color;
    }
}
