// Stand-in for Nevron's ports of a shape.
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public class NPortCollection : NDiagramElementCollection
    {
    }
}
