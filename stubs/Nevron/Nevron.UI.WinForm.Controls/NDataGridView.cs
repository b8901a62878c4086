// Stand-in for Nevron's data grid view: a Windows Forms data grid view.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NDataGridView : DataGridView
    {
    }
}
