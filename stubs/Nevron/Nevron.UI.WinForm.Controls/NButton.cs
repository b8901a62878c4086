// Stand-in for Nevron's button: a Windows Forms button with a palette.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NButton : Button, NControlBase
    {
        public NButton()
        {
            Palette = new NPalette(this);
        }

        public NPalette Palette { get; }
    }
}
