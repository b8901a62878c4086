// Stand-in for Nevron's form: a Windows Forms form with a palette.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NForm : Form, NControlBase
    {
        public NForm()
        {
            Palette = new NPalette(this);
        }

        public NPalette Palette { get; }
    }
}
