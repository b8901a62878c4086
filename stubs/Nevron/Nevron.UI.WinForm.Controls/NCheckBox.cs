// Stand-in for Nevron's check box: a Windows Forms check box with the properties of its box.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NCheckBox : CheckBox
    {
        public NButtonProperties ButtonProperties { get; } = new NButtonProperties();
    }
}
