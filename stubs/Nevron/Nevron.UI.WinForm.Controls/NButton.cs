// Stand-in for Nevron's button: a Windows Forms button.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NButton : Button
    {
    }
}
