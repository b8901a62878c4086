/*
 * Sends the update request, with a header and no payload, retrying with delays taken from the
 * timeout provider. Attempts follow the common flow: send, parse, update the shared toggle bit,
 * require an exact header echo, then judge the status. The status rules match
 * StartDebugModeCommand, so ProgramIsDisabled fails at once.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static ElreVio.OnlineDebugOpenHost.TaskExtension;

namespace ElreVio.OnlineDebugOpenHost.Commands
{
    public sealed class UpdateDataCommand : BaseDebugCommand
    {
        public const byte Number = 5;

        private readonly IDebuggingTransport _transportProtocol;
        private readonly ICommandResponceParser _parser;

        public UpdateDataCommand(IDebuggingTransport transportProtocol, ICommandResponceParser parser)
        {
            _transportProtocol = transportProtocol;
            _parser = parser;
        }

        public async Task Execute(IAttemptTimeoutProvider attemptTimeoutProvider, CancellationToken token)
        {
            var timeouts = attemptTimeoutProvider.GetTimeoutBetweenAttempts().ToList();
            // i counts down from the number of delays, so i equal to 1 marks the last attempt.
            // With no delays the loop does not run and TimeoutException is thrown.
            for (var i = timeouts.Count; i > 0; i--)
            {
                try
                {
                    var header = CreateHeader(Number);
                    var responseData = await _transportProtocol.SendData(header.Format(), token)
                        .WithAggregatedExceptions();

                    var parsedResponce = _parser.Parse(responseData);
                    var responceHeader = parsedResponce.GetHeader();
                    HandleToggleBit(header, responceHeader);

                    if (!IsCommandAccepted(header, responceHeader))
                    {
                        // A mismatched echo on the last attempt raises
                        // CommandNotAcceptedException; on earlier attempts it is retried.
                        if (i == 1)
                        {
                            throw new CommandNotAcceptedException();
                        }
                        continue;
                    }

                    var result = IsCommandCompleted(parsedResponce.Status, i == 1);
                    if (!result)
                    {
                        // continue bypasses the delay below, so only timed-out attempts wait.
                        continue;
                    }
                    return;
                }
                catch (AggregateException aggregateException)
                {
                    // Non-timeout inner exceptions are rethrown; timeouts fall through to the
                    // delay.
                    aggregateException.Flatten().Handle(item => item is TimeoutException);
                }
                // timeouts.Count - i turns the countdown into an index starting at 0. For example,
                // with delays 100, 200 and 400, i equal to 3, 2 and 1 waits 100, 200 and 400 ms.
                await Task.Delay(timeouts[timeouts.Count - i]);
            }
            throw new TimeoutException();
        }

        /// <summary>
        /// Ok succeeds. DeviceWasRestarted, Unknown and ProgramIsDisabled fail. CommandNotExecuted
        /// retries until the last attempt, and other codes are unsupported.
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
                case DebugCommandStatus.ProgramIsDisabled:
                    throw new DebugCommandException(status);
                default:
                    throw new NotSupportedException();
            }
            return false;
        }
    }
}
