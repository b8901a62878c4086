// Stand-in for Nevron's command click arguments: the command clicked.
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
