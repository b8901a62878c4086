// Stand-in for Nevron's shapes of a group.
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public class NShapeCollection : NDiagramElementCollection
    {
    }
}
