using System;
using ElreVio.OnlineDebugOpenHost.Commands;
using ElreVio.OnlineDebugOpenHost.Properties;

namespace ElreVio.OnlineDebugOpenHost
{
    /// <summary>
    /// The device answered with a status that ends the command.
    /// </summary>
    public sealed class DebugCommandException : Exception
    {
        public DebugCommandStatus Status { get; }

        public DebugCommandException(DebugCommandStatus status)
            : base(string.Format(Resources.OnlineDubug_CommandNotExecuted, status))
        {
            Status = status;
        }
    }
}
