// Stand-in for Nevron's UI manager: the palette all controls share (the system's colors).
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public static class NUIManager
    {
        public static NPalette Palette { get; } = new NPalette(new Control { BackColor = System.Drawing.SystemColors.Window });
    }
}
