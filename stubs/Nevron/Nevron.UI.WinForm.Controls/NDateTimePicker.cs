// Stand-in for Nevron's date and time picker: a Windows Forms one with a palette.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NDateTimePicker : DateTimePicker, NControlBase
    {
        public NDateTimePicker()
        {
            Palette = new NPalette(this);
        }

        public NPalette Palette { get; }
    }
}
