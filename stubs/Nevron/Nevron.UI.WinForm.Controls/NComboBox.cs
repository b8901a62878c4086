// Stand-in for Nevron's combo box: a Windows Forms combo box with a palette and list settings, which does
// not take an index past its items.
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

        /// <summary>An index past the items is not taken (a bound index may come before the items).</summary>
        public override int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set
            {
                if (value < Items.Count)
                {
                    base.SelectedIndex = value;
                }
            }
        }
    }
}
