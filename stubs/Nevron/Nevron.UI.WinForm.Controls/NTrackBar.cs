// Stand-in for Nevron's track bar: a Windows Forms track bar reached through its element.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NTrackBar : TrackBar
    {
        public NTrackBar()
        {
            TrackBarElement = new NTrackBarElement(this);
        }

        public NTrackBarElement TrackBarElement { get; }
    }
}
