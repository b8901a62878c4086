// Stand-in for the scroll bar settings of a Nevron panel: the Windows Forms panel's own scroll bar.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NScrollBarInfo
    {
        private readonly ScrollProperties _scroll;

        public NScrollBarInfo(ScrollProperties scroll)
        {
            _scroll = scroll;
        }

        public bool Visible
        {
            get { return _scroll.Visible; }
            set { _scroll.Visible = value; }
        }
    }
}
