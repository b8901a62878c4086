// Stand-in for Nevron's combo box: a Windows Forms combo box with a palette; an index past its items
// (a binding may set the index before the items) selects nothing; a binding of its selected item follows the selection.
using System;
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

        /// <summary>The selected item changed (Mono's binding of SelectedItem follows it; .NET's reads the item on validation).</summary>
        public event EventHandler SelectedItemChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedItemChanged?.Invoke(this, e);
        }
    }
}
