// Stand-in for Nevron's form: a Windows Forms form with a palette.
namespace Nevron.UI.WinForm.Controls
{
    public class NForm : System.Windows.Forms.Form
    {
    }
}
