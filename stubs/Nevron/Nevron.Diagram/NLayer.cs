// Stand-in for Nevron's layer of a drawing: the shapes drawn.
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public class NLayer : NDiagramElementCollection
    {
    }
}
