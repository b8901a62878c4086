// Stand-in for Nevron's handler of a bounds change.
namespace Nevron.Diagram
{
    public delegate void NodeBoundsCancelEventHandler(NNodeBoundsCancelEventArgs args);
}
