// Stand-in for Nevron's AutoBoundsMode.
namespace Nevron.Diagram
{
    public enum AutoBoundsMode
    {
        None,
        ActiveLayer
    }
}
