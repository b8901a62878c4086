// Stand-in for the arguments of a Nevron command's click: the command clicked.
using System;

namespace Nevron.UI.WinForm.Controls
{
    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(NCommand command)
        {
            Command = command;
        }

        public NCommand Command { get; }
    }
}
