// Stand-in for Nevron's form: a Windows Forms form with a palette.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NForm : Form, NControlBase
    {
        public NForm()
        {
            Palette = new NPalette(this);
        }

        public NPalette Palette { get; }

        public bool ShowCaptionImage
        {
            get { return ShowIcon; }
            set { ShowIcon = value; }
        }

        /// <summary>
        /// Only stored in this stub; Nevron's form hides its caption text when this is false.
        /// </summary>
        public bool ShowCaptionText { get; set; } = true;

        public bool Sizable
        {
            get { return FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.SizableToolWindow; }
            set { FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog; }
        }

        public bool SystemMenu
        {
            get { return ControlBox; }
            set { ControlBox = value; }
        }

        public bool ToolWindow { get; set; }
    }
}
