/*
 * Asks the device for its protocol version and buffer sizes, with a fixed three attempts and no
 * pause between them. Each attempt sends the header, parses the reply, updates the shared toggle
 * bit, requires an exact header echo, and then judges the status. A timeout or a reply needing a
 * retry moves straight to the next attempt. If the third attempt times out, TimeoutException is
 * thrown.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static ElreVio.OnlineDebugOpenHost.TaskExtension;

namespace ElreVio.OnlineDebugOpenHost.Commands
{
    public sealed class ReadDebugInfoCommand : BaseDebugCommand
    {
        public const byte Number = 2;

        private readonly IDebuggingTransport _transport;
        private readonly ICommandResponceParser _parser;

        public ReadDebugInfoCommand(IDebuggingTransport transport, ICommandResponceParser parser)
        {
            _transport = transport;
            _parser = parser;
        }

        public async Task<DeviceDebugInfo> Execute(CancellationToken token)
        {
            // i runs 3, 2, 1, so isLastAttempt is true only on the third pass.
            for (var i = 3; i > 0; i--)
            {
                var isLastAttempt = i == 1;
                try
                {
                    var header = CreateHeader(Number);
                    var responseData = await _transport.SendData(header.Format(), token)
                        .WithAggregatedExceptions();

                    var parsedResponce = _parser.Parse(responseData);
                    var responceHeader = parsedResponce.GetHeader();
                    HandleToggleBit(header, responceHeader);

                    if (!IsCommandAccepted(header, responceHeader))
                    {
                        if (isLastAttempt)
                        {
                            throw new CommandNotAcceptedException();
                        }
                        // A mismatched echo is retried immediately, using whatever the shared
                        // toggle bit now holds.
                        continue;
                    }

                    var result = IsCommandCompleted(parsedResponce.Status, isLastAttempt);
                    if (!result)
                    {
                        continue;
                    }

                    var data = parsedResponce.GetCustomData().ToArray();
                    if (data.Length < 7)
                    {
                        throw new InvalidResponseException();
                    }

                    // The payload needs seven bytes: three for major, minor and build, then two
                    // ushorts in machine byte order. For example, 1, 2, 3, 0x00, 0x01, 0x40, 0x00
                    // gives version 1.2.3, command buffer 256 and input buffer 64 on a
                    // little-endian host.
                    return new DeviceDebugInfo(new Version(data[0], data[1], data[2]), BitConverter.ToUInt16(data, 3),
                        BitConverter.ToUInt16(data, 5));
                }
                catch (AggregateException aggregateException)
                {
                    // Only timeouts are absorbed; any other inner exception is rethrown wrapped in
                    // a new AggregateException.
                    aggregateException.Flatten().Handle(item => item is TimeoutException);
                }
            }
            throw new TimeoutException();
        }

        /// <summary>
        /// DataNotReady has no case here, so it reaches NotSupportedException along with the other
        /// unlisted codes.
        /// </summary>
        private static bool IsCommandCompleted(DebugCommandStatus status, bool isLastAttempt)
        {
            switch (status)
            {
                case DebugCommandStatus.Ok:
                    return true;
                case DebugCommandStatus.DeviceWasRestarted:
                case DebugCommandStatus.Unknown:
                    throw new DebugCommandException(status);
                case DebugCommandStatus.CommandNotExecuted:
                    if (isLastAttempt)
                    {
                        throw new DebugCommandException(status);
                    }
                    break;
                default:
                    throw new NotSupportedException();
            }
            return false;
        }
    }
}
