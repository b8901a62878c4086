// Stand-in for Nevron's vertical scroll bar.
namespace Nevron.UI.WinForm.Controls
{
    public class NVScrollBar : System.Windows.Forms.VScrollBar
    {
    }
}
