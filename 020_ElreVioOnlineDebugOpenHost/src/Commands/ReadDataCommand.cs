/*
 * Requests one chunk of data from the device and returns its fragment number, offset and bytes.
 * Each attempt sends the one-byte header, parses the reply, updates the shared toggle bit, and
 * checks that the reply echoes the header before looking at the status. Timeouts from the
 * transport are absorbed and followed by a delay from the timeout provider. Other failures leave
 * the method.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static ElreVio.OnlineDebugOpenHost.TaskExtension;

namespace ElreVio.OnlineDebugOpenHost.Commands
{
    public sealed class ReadDataCommand : BaseDebugCommand
    {
        public const byte Number = 6;

        private readonly IDebuggingTransport _transportProtocol;
        private readonly ICommandResponceParser _parser;

        public ReadDataCommand(IDebuggingTransport transportProtocol, ICommandResponceParser parser)
        {
            _transportProtocol = transportProtocol;
            _parser = parser;
        }

        public async Task<(byte fragmentNumber, ushort offset, byte[] data)> Execute(IAttemptTimeoutProvider attemptTimeoutProvider, CancellationToken token)
        {
            // There is one attempt per listed delay, so three values give three attempts. An empty
            // list skips the loop and ends in TimeoutException.
            var timeouts = attemptTimeoutProvider.GetTimeoutBetweenAttempts().ToList();
            for (var i = 0; i < timeouts.Count; i++)
            {
                var isLastAttempt = i == timeouts.Count - 1;
                try
                {
                    var header = CreateHeader(Number);
                    // The custom awaiter makes transport failures surface as AggregateException,
                    // which is the type the catch below handles.
                    var responceData = await _transportProtocol.SendData(header.Format(), token)
                        .WithAggregatedExceptions();

                    var parsedResponce = _parser.Parse(responceData);
                    var responceHeader = parsedResponce.GetHeader();
                    // The toggle bit is handled before the acceptance check. The check still
                    // compares against the header built for this attempt, so flipping the shared
                    // bit does not change its outcome.
                    HandleToggleBit(header, responceHeader);

                    if (!IsCommandAccepted(header, responceHeader))
                    {
                        if (isLastAttempt)
                        {
                            throw new CommandNotAcceptedException();
                        }
                        // continue skips the delay at the end of the loop, so a rejected reply is
                        // retried at once.
                        continue;
                    }

                    // A false result means CommandNotExecuted or DataNotReady on an earlier
                    // attempt; like a rejection, it retries without waiting.
                    var result = IsCommandCompleted(parsedResponce.Status, isLastAttempt);
                    if (!result)
                    {
                        continue;
                    }

                    var data = parsedResponce.GetCustomData().ToArray();
                    if (data.Length < 3)
                    {
                        throw new InvalidResponseException();
                    }

                    // Payload layout: byte 0 is the fragment number, bytes 1 and 2 are the offset
                    // in BitConverter's machine byte order, and the rest is data. For example, 2,
                    // 0x10, 0x00, 0xAB gives fragment 2, offset 16 on a little-endian host, and
                    // one data byte.
                    return (data[0], BitConverter.ToUInt16(data, 1), data.Skip(3).ToArray());
                }
                catch (AggregateException aggregateException)
                {
                    // Handle rethrows an AggregateException holding any inner exceptions that are
                    // not TimeoutException, such as a cancellation, so only timeouts lead to
                    // another attempt.
                    aggregateException.Flatten().Handle(item => item is TimeoutException);
                }

                // Waits timeouts[i] milliseconds before the next attempt; the token can end the
                // wait early.
                await Task.Delay(timeouts[i], token);
            }
            throw new TimeoutException();
        }

        /// <summary>
        /// Ok ends the loop. DeviceWasRestarted and Unknown fail at once. CommandNotExecuted and
        /// DataNotReady ask for a retry except on the last attempt, and any other code throws
        /// NotSupportedException.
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
                case DebugCommandStatus.DataNotReady:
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
