// Stand-in for the host's program messages: show the user a warning.
using System;
using CommandProcessor;

namespace ProgramRelayFbd.Messages.Commands
{
    public sealed class DisplayWarningCommand : Command
    {
        private DisplayWarningCommand(string message)
        {
            Message = message;
        }

        public static DisplayWarningCommand FromException(Exception exception) => new DisplayWarningCommand(exception.Message);

        public string Message { get; }
    }
}
