// Stand-in for Nevron's text box: a Windows Forms text box with a palette and an input mode.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NTextBox : TextBox, NControlBase
    {
        public NTextBox()
        {
            Palette = new NPalette(this);
        }

        public NPalette Palette { get; }

        public TextBoxInputMode InputMode { get; set; }
    }
}
