// Stand-in for Nevron's handler of a node removal about to happen.
namespace Nevron.Diagram
{
    public delegate void ChildNodeCancelEventHandler(NChildNodeCancelEventArgs args);
}
