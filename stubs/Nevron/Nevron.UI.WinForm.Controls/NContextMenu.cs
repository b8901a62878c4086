// Stand-in for Nevron's context menu: a Windows Forms context menu strip showing its commands, one item each,
// at a point of the screen.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NContextMenu : ContextMenuStrip
    {
        public List<NCommand> Commands { get; } = new List<NCommand>();

        public new void Show(Control owner, Point screenPosition)
        {
            Items.Clear();
            foreach (var command in Commands)
            {
                var item = new ToolStripMenuItem(command.Properties.Text);
                item.Click += (sender, args) => command.PerformClick();
                Items.Add(item);
            }
            base.Show(owner, owner.PointToClient(screenPosition));
        }
    }
}
