// Stand-in for a Nevron skin: its palette of colours.
namespace Nevron.UI.WinForm.Controls
{
    public sealed class NSkin
    {
        public NSkinPalette Palette { get; } = new NSkinPalette();
    }
}
