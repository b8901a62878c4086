/*
 * Queries a 32-bit value from the device, with up to three immediate attempts. Each reply updates
 * the shared toggle bit, must echo the sent header, and must carry status Ok before its payload is
 * read. ProgramNotExist is treated as an immediate failure. A timeout on the third attempt ends
 * with TimeoutException.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static ElreVio.OnlineDebugOpenHost.TaskExtension;

namespace ElreVio.OnlineDebugOpenHost.Commands
{
    public sealed class VerifyCommand : BaseDebugCommand
    {
        public const byte Number = 1;

        private readonly IDebuggingTransport _transport;
        private readonly ICommandResponceParser _parser;

        public VerifyCommand(IDebuggingTransport transport, ICommandResponceParser parser)
        {
            _transport = transport;
            _parser = parser;
        }

        public async Task<uint> Execute(CancellationToken token)
        {
            // i runs 3, 2, 1. isLastAttempt decides whether a rejection or CommandNotExecuted is
            // retried or thrown.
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
                    // The toggle bit is updated before the acceptance check, so the next request
                    // uses the flipped bit whenever the device echoed the one just sent.
                    HandleToggleBit(header, responceHeader);

                    if (!IsCommandAccepted(header, responceHeader))
                    {
                        if (isLastAttempt)
                        {
                            throw new CommandNotAcceptedException();
                        }
                        continue;
                    }

                    var result = IsCommandCompleted(parsedResponce.Status, isLastAttempt);
                    if (!result)
                    {
                        continue;
                    }

                    var data = parsedResponce.GetCustomData().ToArray();
                    if (data.Length < 4)
                    {
                        throw new InvalidResponseException();
                    }

                    // Reads the first four payload bytes in machine byte order and ignores any
                    // extra bytes. For example, 0x78, 0x56, 0x34, 0x12 gives 0x12345678 on a
                    // little-endian host.
                    return BitConverter.ToUInt32(data, 0);
                }
                catch (AggregateException aggregateException)
                {
                    // Only TimeoutException is absorbed; other exceptions propagate inside a new
                    // AggregateException.
                    aggregateException.Flatten().Handle(item => item is TimeoutException);
                }
            }
            throw new TimeoutException();
        }

        /// <summary>
        /// ProgramNotExist joins DeviceWasRestarted and Unknown as immediate failures.
        /// CommandNotExecuted retries until the last attempt.
        /// </summary>
        private static bool IsCommandCompleted(DebugCommandStatus status, bool isLastAttempt)
        {
            switch (status)
            {
                case DebugCommandStatus.Ok:
                    return true;
                case DebugCommandStatus.DeviceWasRestarted:
                case DebugCommandStatus.ProgramNotExist:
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
