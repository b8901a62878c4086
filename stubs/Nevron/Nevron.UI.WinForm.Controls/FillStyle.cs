// Stand-in for Nevron's fill styles.
namespace Nevron.UI.WinForm.Controls
{
    public enum FillStyle
    {
        Solid,
        Flat,
        Gradient,
        Color,
        VerticalGradient
    }
}
