// Stand-in for Nevron's RouteObstacleType.
namespace Nevron.Diagram
{
    public enum RouteObstacleType
    {
        BoundsNoSegments
    }
}
