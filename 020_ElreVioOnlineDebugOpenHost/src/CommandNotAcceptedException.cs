using System;
using ElreVio.OnlineDebugOpenHost.Properties;

namespace ElreVio.OnlineDebugOpenHost
{
    /// <summary>
    /// The last attempt's reply answered another command or toggle bit.
    /// </summary>
    public sealed class CommandNotAcceptedException : Exception
    {
        public CommandNotAcceptedException() : base(Resources.DeviceNotAnswered)
        {
        }
    }
}
