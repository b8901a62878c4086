// Stand-in for Nevron's graphics wrapper: the device graphics of a paint context.
using System.Drawing;

namespace Nevron.GraphicsCore
{
    public class NGraphics
    {
        public NGraphics(NPaintContext context)
        {
            PaintContext = context;
        }

        public NPaintContext PaintContext { get; }

        public Graphics DeviceGraphics => PaintContext.Graphics;
    }
}
