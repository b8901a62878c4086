// Stand-in for Nevron's diagram element contract.
using Nevron.Dom;

namespace Nevron.Diagram
{
    public interface INDiagramElement : INElement
    {
    }
}
