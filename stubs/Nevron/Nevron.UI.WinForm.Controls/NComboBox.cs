// Stand-in for Nevron's combo box: a Windows Forms combo box with a palette.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NComboBox : ComboBox, NControlBase
    {
        public NComboBox()
        {
            Palette = new NPalette(this);
        }

        public NPalette Palette { get; }

        public NListProperties ListProperties { get; } = new NListProperties();
    }
}
