// Stand-in for Nevron's arguments of a command's click: the command.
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
