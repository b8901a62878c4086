// Stand-in for Nevron's command (a menu or toolbar item).
using System;

namespace Nevron.UI.WinForm.Controls
{
    public class NCommand
    {
        public NCommand() : this(new NCommandProperties())
        {
        }

        public NCommand(NCommandProperties properties)
        {
            Properties = properties;
        }

        public NCommandProperties Properties { get; }

        public event EventHandler Click;

        /// <summary>Runs the command as a click of its menu item does.</summary>
        public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
    }
}
