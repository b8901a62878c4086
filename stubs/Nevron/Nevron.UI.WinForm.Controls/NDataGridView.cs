// Stand-in for Nevron's data grid view: a Windows Forms data grid view with a palette.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NDataGridView : DataGridView
    {
        public NPalette Palette { get; set; }

        public bool EnableCellCustomDraw { get; set; }
    }
}
