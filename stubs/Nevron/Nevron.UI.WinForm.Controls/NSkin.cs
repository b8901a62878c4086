// Stand-in for Nevron's skin: its palette.
namespace Nevron.UI.WinForm.Controls
{
    public class NSkin
    {
        public NPalette Palette { get; } = new NPalette(null);
    }
}
