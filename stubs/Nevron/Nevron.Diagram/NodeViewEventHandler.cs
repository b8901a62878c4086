// Stand-in for Nevron's handler of a node event in a view.
namespace Nevron.Diagram
{
    public delegate void NodeViewEventHandler(NNodeViewEventArgs args);
}
