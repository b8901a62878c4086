// Stand-in for Nevron's PathType.
namespace Nevron.Diagram
{
    public enum PathType
    {
        Open,
        Closed
    }
}
