// Stand-in for Nevron's handler of a node removed.
using Nevron.Dom;

namespace Nevron.Diagram
{
    public delegate void ChildNodeEventHandler(NChildNodeEventArgs args);
}
