/*
 * Turns raw response bytes into a CommandResponce for the commands to inspect.
 */
using System.Collections.Generic;

namespace ElreVio.OnlineDebugOpenHost
{
    public interface ICommandResponceParser
    {
        CommandResponce Parse(IEnumerable<byte> data);
    }
}
