/*
 * Link to the device. SendData sends one request and completes with the response bytes, and
 * commands treat a TimeoutException from it as a reason to retry.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ElreVio.OnlineDebugOpenHost
{
    public interface IDebuggingTransport
    {
        void OpenConnection();

        void CloseConnection();

        Task<byte[]> SendData(IEnumerable<byte> data, CancellationToken token);
    }
}
