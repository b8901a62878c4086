// Stand-in for Nevron's check box: a Windows Forms check box with a palette and button settings.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NCheckBox : CheckBox, NControlBase
    {
        public NCheckBox()
        {
            Palette = new NPalette(this);
            ButtonProperties = new NButtonProperties(this);
        }

        public NPalette Palette { get; }

        public NButtonProperties ButtonProperties { get; }
    }
}
