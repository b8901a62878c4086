// Stand-in for Nevron's fill settings: a drawn fill colours the control's background.
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NFillInfo
    {
        private readonly Control _owner;

        public NFillInfo(Control owner)
        {
            _owner = owner;
        }

        public Color Color
        {
            get { return _owner.BackColor; }
            set { _owner.BackColor = value; }
        }

        public FillStyle FillStyle { get; set; }

        public Color Gradient2
        {
            set { _owner.BackColor = value; }
        }

        public bool Draw { get; set; } = true;
    }
}
