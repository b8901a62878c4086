/*
 * Tells the device to run its program, sending only the header and reading no payload. Up to three
 * attempts are made without delay. Each attempt updates the shared toggle bit from the reply and
 * then checks that the reply echoes the sent command number and toggle bit. A reply with status Ok
 * completes the command, and a timeout on the last attempt ends with TimeoutException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using static ElreVio.OnlineDebugOpenHost.TaskExtension;

namespace ElreVio.OnlineDebugOpenHost.Commands
{
    public sealed class RunProgramCommand : BaseDebugCommand
    {
        public const byte Number = 8;

        private readonly IDebuggingTransport _transport;
        private readonly ICommandResponceParser _parser;

        public RunProgramCommand(IDebuggingTransport transport, ICommandResponceParser parser)
        {
            _transport = transport;
            _parser = parser;
        }

        public async Task Execute(CancellationToken token)
        {
            // Three fixed attempts. i counts down, so the last attempt has i equal to 1.
            for (var i = 3; i > 0; i--)
            {
                var isLastAttempt = i == 1;
                try
                {
                    var header = CreateHeader(Number);
                    // WithAggregatedExceptions keeps transport failures as AggregateException so
                    // the catch below sees them.
                    var responseData = await _transport.SendData(header.Format(), token)
                        .WithAggregatedExceptions();

                    var parsedResponce = _parser.Parse(responseData);
                    var responceHeader = parsedResponce.GetHeader();
                    HandleToggleBit(header, responceHeader);

                    // A header mismatch is retried, unless it happens on the last attempt, which
                    // raises CommandNotAcceptedException.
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
                    // No payload is read; status Ok alone completes the command.
                    return;
                }
                catch (AggregateException aggregateException)
                {
                    // Timeouts go on to the next attempt. Other inner exceptions, cancellation
                    // included, propagate.
                    aggregateException.Flatten().Handle(item => item is TimeoutException);
                }
            }
            throw new TimeoutException();
        }

        /// <summary>
        /// Ok succeeds. DeviceWasRestarted and Unknown fail. CommandNotExecuted retries until the
        /// last attempt, and anything else is unsupported.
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
