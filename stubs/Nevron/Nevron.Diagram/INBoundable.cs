// Stand-in for Nevron's element with bounds.
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    public interface INBoundable
    {
        NRectangleF Bounds { get; set; }
    }
}
