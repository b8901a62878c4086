// Stand-in for Nevron's control base: here the palette that every Nevron control carries (the controls
// themselves derive from the Windows Forms controls, so this is an interface).
namespace Nevron.UI.WinForm.Controls
{
    public interface NControlBase
    {
        NPalette Palette { get; }
    }
}
