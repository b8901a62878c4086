// Stand-in for Nevron's combo box: a Windows Forms combo box with a palette; an index past its items
// (a binding may set the index before the items) selects nothing.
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

        public new int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set { base.SelectedIndex = value < Items.Count ? value : -1; }
        }
    }
}
