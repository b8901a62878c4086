/*
 * Supplies the pauses between attempts. The number of values sets how many attempts a command
 * makes, and each value is waited as milliseconds.
 */
using System.Collections.Generic;

namespace ElreVio.OnlineDebugOpenHost
{
    public interface IAttemptTimeoutProvider
    {
        IEnumerable<int> GetTimeoutBetweenAttempts();
    }
}
