// Stand-in for Nevron's toolbar: a Windows Forms tool strip showing its commands as buttons.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NToolbar : ToolStrip
    {
        public NToolbar()
        {
            Commands = new NCommandCollection(Items);
        }

        public NCommandCollection Commands { get; }

        public BackgroundType BackgroundType { get; set; }

        public bool HasGripper
        {
            get { return GripStyle == ToolStripGripStyle.Visible; }
            set { GripStyle = value ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden; }
        }
    }
}
