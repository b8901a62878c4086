// Stand-in for Nevron's vertical scroll bar.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NVScrollBar : VScrollBar
    {
    }
}
