/*
 * Holds one decoded device response: the command number and toggle bit from its first byte, the
 * status code, and any trailing payload bytes. GetHeader recombines the command number and toggle
 * bit into a Header, so commands can compare it with the header they sent.
 */
using System.Collections.Generic;
using ElreVio.OnlineDebugOpenHost.Commands;

namespace ElreVio.OnlineDebugOpenHost
{
    public struct CommandResponce
    {
        private readonly byte _commandNumber;
        private readonly bool _toggleBit;
        private readonly byte[] _customData;

        public DebugCommandStatus Status { get; }

        public CommandResponce(byte commandNumber, bool toggleBit, byte status, byte[] customData)
        {
            _commandNumber = commandNumber;
            _toggleBit = toggleBit;
            // Enum.ToObject accepts any byte, so a status with no named member, such as 5, still
            // becomes a DebugCommandStatus, and the commands' switch statements send it to their
            // default case.
            Status = (DebugCommandStatus)System.Enum.ToObject(typeof (DebugCommandStatus), status);
            _customData = customData;
        }

        public IEnumerable<byte> GetCustomData()
        {
            // Returns the stored array itself, not a copy.
            return _customData;
        }

        public Header GetHeader()
        {
            return new Header(_commandNumber, _toggleBit);
        }
    }
}
