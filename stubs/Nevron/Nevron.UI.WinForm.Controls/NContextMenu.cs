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
            var cancel = new System.ComponentModel.CancelEventArgs();
            Showing?.Invoke(this, cancel);
            if (!cancel.Cancel)
            {
                _menu.Show(control, control.PointToClient(screenPosition));
            }
        }

        public event System.ComponentModel.CancelEventHandler Showing;

        public event System.EventHandler Closed;

        /// <summary>Shows the menu at a screen point (when its showing is not cancelled).</summary>
        public void Show(Point screenPosition)
        {
            var cancel = new System.ComponentModel.CancelEventArgs();
            Showing?.Invoke(this, cancel);
            if (cancel.Cancel)
            {
                return;
            }
            if (!_closedHooked)
            {
                _menu.Closed += (sender, args) => Closed?.Invoke(this, System.EventArgs.Empty);
                _closedHooked = true;
            }
            _menu.Show(screenPosition);
        }

        private bool _closedHooked;

        public void Dispose() => _menu.Dispose();
    }
}
