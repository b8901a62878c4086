// Stand-in for the vendor library CommandProcessor: a command processor was given a command it does not handle.
using System;

namespace CommandProcessor
{
    public sealed class UnhandledCommandException : Exception
    {
        public UnhandledCommandException(Command command)
            : base("Unhandled command: " + command?.GetType().FullName)
        {
            Command = command;
        }

        public Command Command { get; }
    }
}
