// Stand-in for Nevron's context menu: a Windows Forms context menu strip showing its commands.
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NContextMenu
    {
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();

        public NContextMenu()
        {
            Commands = new NCommandCollection(_menu.Items);
        }

        public NCommandCollection Commands { get; }

        public void Show(Control control, Point screenPosition)
        {
            _menu.Show(control, control.PointToClient(screenPosition));
        }
    }
}
