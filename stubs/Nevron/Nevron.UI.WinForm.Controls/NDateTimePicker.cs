// Stand-in for Nevron's date and time picker: a Windows Forms one.
namespace Nevron.UI.WinForm.Controls
{
    public class NDateTimePicker : System.Windows.Forms.DateTimePicker
    {
    }
}
