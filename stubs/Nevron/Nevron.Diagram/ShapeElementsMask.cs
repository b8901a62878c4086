// Stand-in for Nevron's ShapeElementsMask.
namespace Nevron.Diagram
{
    public enum ShapeElementsMask
    {
        Labels,
        Ports
    }
}
