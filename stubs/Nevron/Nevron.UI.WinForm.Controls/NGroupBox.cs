// Stand-in for Nevron's group box: a Windows Forms group box with a palette and a style.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NGroupBox : GroupBox, NControlBase
    {
        public NGroupBox()
        {
            Palette = new NPalette(this);
        }

        public NPalette Palette { get; }

        public GroupBoxStyle Style { get; set; }
    }
}
