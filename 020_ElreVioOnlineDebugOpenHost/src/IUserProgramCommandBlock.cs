/*
 * A user program that can be split into fragments for a given maximum fragment size, for writing
 * to the device.
 */
using System.Collections.Generic;

namespace ElreVio.OnlineDebugOpenHost
{
    public interface IUserProgramCommandBlock
    {
        IEnumerable<FragmentCommandBlock> Pack(int maxFragmentSize);

        bool IsEmpty();
    }
}
