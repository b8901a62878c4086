// Stand-in for Nevron's diagram element: the drawing it belongs to.
namespace Nevron.Diagram
{
    public class NDiagramElement
    {
        public NDrawingDocument Drawing { get; set; }
    }
}
