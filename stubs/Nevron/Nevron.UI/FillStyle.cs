// Stand-in for Nevron's fill styles.
namespace Nevron.UI
{
    public enum FillStyle
    {
        Solid,
        Gradient
    }
}
