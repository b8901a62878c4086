// Stand-in for Nevron's data grid view: a Windows Forms data grid view with a palette, whose bound columns
// are named after their data properties, as on .NET (Mono names them after their header text).
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NDataGridView : DataGridView
    {
        public NPalette Palette { get; set; }

        public bool EnableCellCustomDraw { get; set; }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            if (e.Column.IsDataBound)
            {
                var header = e.Column.HeaderText;
                e.Column.Name = e.Column.DataPropertyName;
                e.Column.HeaderText = header;
            }
            base.OnColumnAdded(e);
        }
    }
}
