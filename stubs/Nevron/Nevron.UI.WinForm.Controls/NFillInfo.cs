// Stand-in for Nevron's fill of a control: its colour is the control's back colour.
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

        public FillStyle FillStyle { get; set; }

        public Color Color
        {
            get { return _owner.BackColor; }
            set { _owner.BackColor = value; }
        }
    }
}
