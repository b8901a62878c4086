// Stand-in for Nevron's radio button: a Windows Forms radio button.
namespace Nevron.UI.WinForm.Controls
{
    public class NRadioButton : System.Windows.Forms.RadioButton
    {
    }
}
