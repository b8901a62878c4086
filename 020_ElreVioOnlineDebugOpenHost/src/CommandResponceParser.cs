/*
 * Splits a raw response into its parts: byte 0 holds the command number in its upper seven bits
 * and the toggle bit in bit 0, byte 1 is the status, and the rest is payload. For example, 0x0D,
 * 0x00, 0xAA gives command 6, toggle set, status Ok and payload 0xAA. Anything shorter than two
 * bytes is rejected with InvalidResponseException.
 */
using System.Collections.Generic;
using System.Linq;
using ElreVio.OnlineDebugOpenHost.Properties;

namespace ElreVio.OnlineDebugOpenHost
{
    public sealed class CommandResponceParser : ICommandResponceParser
    {
        public CommandResponce Parse(IEnumerable<byte> data)
        {
            var response = data.ToArray();

            if (response.Length < 2)
            {
                throw new InvalidResponseException(Resources.OnlineDebug_InvalidResponseHeader);
            }

            return new CommandResponce((byte)(response[0] >> 1), (response[0] & 0x01) != 0, response[1], response.Skip(2).ToArray());
        }
    }
}
