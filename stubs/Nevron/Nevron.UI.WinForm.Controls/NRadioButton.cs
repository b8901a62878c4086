// Stand-in for Nevron's radio button: a Windows Forms radio button with a palette.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NRadioButton : RadioButton, NControlBase
    {
        public NRadioButton()
        {
            Palette = new NPalette(this);
        }

        public NPalette Palette { get; }
    }
}
