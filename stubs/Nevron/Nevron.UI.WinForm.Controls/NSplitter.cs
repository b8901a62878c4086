// Stand-in for Nevron's splitter: a Windows Forms splitter.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NSplitter : Splitter
    {
    }
}
