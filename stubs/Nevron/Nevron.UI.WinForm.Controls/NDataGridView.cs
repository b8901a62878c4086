// Stand-in for Nevron's grid: a Windows Forms data grid view.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NDataGridView : DataGridView
    {
    }
}
