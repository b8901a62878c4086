// Stand-in for Nevron's shapes of a line bridge.
namespace Nevron.Diagram
{
    public enum BridgeShape
    {
        Arc
    }
}
