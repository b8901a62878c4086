// Stand-in for Nevron's control palette: its window colour is the control's back colour.
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
    public class NPalette
    {
        private readonly Control _owner;

        public NPalette(Control owner)
        {
            _owner = owner;
        }

        public ColorScheme BaseScheme { get; set; }

        public BlendStyle BlendStyle { get; set; }

        public Color Window
        {
            get { return _owner.BackColor; }
            set { _owner.BackColor = value; }
        }

        /// <summary>The colour of a control's face.</summary>
        public Color Control { get; set; } = SystemColors.Control;
    }
}
