// Stand-in for Nevron's radio button: a Windows Forms radio button with a palette.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NRadioButton : RadioButton, NControlBase
    {
        public NRadioButton()
        {
            Palette = new NPalette(this);
        }

        public NPalette Palette { get; }

        public NButtonProperties ButtonProperties => _buttonProperties ?? (_buttonProperties = new NButtonProperties(this));

        private NButtonProperties _buttonProperties;

        /// <summary>Whether the button shows its parent's background (a transparent back colour).</summary>
        public bool TransparentBackground
        {
            get { return BackColor == System.Drawing.Color.Transparent; }
            set { BackColor = value ? System.Drawing.Color.Transparent : System.Drawing.SystemColors.Control; }
        }
    }
}
