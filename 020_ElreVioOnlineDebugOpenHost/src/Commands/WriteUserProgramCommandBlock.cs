/*
 * Writes a user program command block to the device fragment by fragment, and remembers what was
 * last written so unchanged blocks can be skipped. Execute packs the block into fragments sized by
 * the device's input buffer size and sends them in order, each through its own retry loop with
 * delays from the timeout provider. Only after every fragment succeeds does it store the fragments
 * and raise CommandBlockWasWrited. ShouldWriteCommandBlock repacks a block the same way and
 * compares the result with that stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ElreVio.OnlineDebugOpenHost.Events;
using Owen.General;
using static ElreVio.OnlineDebugOpenHost.TaskExtension;

namespace ElreVio.OnlineDebugOpenHost.Commands
{
    public sealed class WriteUserProgramCommandBlock : BaseDebugCommand
    {
        public const byte Number = 4;

        private readonly IDebuggingTransport _transportProtocol;
        private readonly ICommandResponceParser _parser;
        private readonly DeviceDebugInfo _debugInfo;

        /// <summary>
        /// Holds the fragments of the last block written in full. It starts empty, so any block
        /// that packs to at least one fragment is reported as needing a write.
        /// </summary>
        private ICollection<FragmentCommandBlock> _lastPackedCommandBlock;

        public WriteUserProgramCommandBlock(IDebuggingTransport transportProtocol, ICommandResponceParser parser, DeviceDebugInfo debugInfo)
        {
            _transportProtocol = transportProtocol;
            _parser = parser;
            _debugInfo = debugInfo;
            _lastPackedCommandBlock = new List<FragmentCommandBlock>();
        }

        public async Task Execute(IUserProgramCommandBlock commandBlock, byte commandBlockNumber, IAttemptTimeoutProvider attemptTimeoutProvider,
            CancellationToken token)
        {
            var timeouts = attemptTimeoutProvider.GetTimeoutBetweenAttempts().ToList();

            // ToList packs once, so the fragments that are sent are the same ones later stored.
            var fragments = commandBlock.Pack(_debugInfo.InputBufferSize).ToList();
            foreach (var fragment in fragments)
            {
                // Fragments go out one at a time. An exception from any fragment stops the write
                // and leaves the stored list unchanged.
                await TrySendFragment(fragment, commandBlockNumber, timeouts, token);
            }

            // Stored only after every fragment has been accepted.
            _lastPackedCommandBlock = fragments;
            DomainEvents.Raise(new CommandBlockWasWrited());
        }

        public bool ShouldWriteCommandBlock(IUserProgramCommandBlock commandBlock)
        {
            // Compares the stored and repacked fragments one by one, in order, using their own
            // equality. A different count or any unequal fragment means the block must be written
            // again.
            return !_lastPackedCommandBlock.SequenceEqual(commandBlock.Pack(_debugInfo.InputBufferSize));
        }

        private async Task TrySendFragment(FragmentCommandBlock fragment, byte commandBlockNumber, IList<int> timeouts, CancellationToken token)
        {
            // i counts down from the number of delays, so i equal to 1 is the last attempt.
            // timeouts.Count - i below picks the delays from the first onward.
            for (var i = timeouts.Count; i > 0; i--)
            {
                try
                {
                    var header = CreateHeader(Number);
                    // The request is the header byte followed by the formatted fragment. For
                    // command 4 with the toggle bit clear, the header is 0x08.
                    var responseData = await _transportProtocol
                        .SendData(header.Format().Concat(FormatFragment(fragment, commandBlockNumber)), token)
                        .WithAggregatedExceptions();

                    var parsedResponce = _parser.Parse(responseData);
                    var responceHeader = parsedResponce.GetHeader();
                    HandleToggleBit(header, responceHeader);

                    if (!IsCommandAccepted(header, responceHeader))
                    {
                        if (i == 1)
                        {
                            throw new CommandNotAcceptedException();
                        }
                        continue;
                    }

                    var result = IsCommandCompleted(parsedResponce.Status, i == 1);
                    if (!result)
                    {
                        // continue skips the delay, so only a timeout waits before the next try.
                        continue;
                    }
                    return;
                }
                catch (AggregateException aggregateException)
                {
                    // Non-timeout inner exceptions are rethrown and abort the whole write.
                    aggregateException.Flatten().Handle(item => item is TimeoutException);
                }
                await Task.Delay(timeouts[timeouts.Count - i]);
            }
            throw new TimeoutException();
        }

        /// <summary>
        /// Lays out the fragment as two offset bytes in BitConverter's machine byte order, then the
        /// command block number, then the data. For example, offset 0x0102 and block 1 start 0x02,
        /// 0x01, 0x01 on a little-endian host. The iterator runs when the request sequence is
        /// enumerated.
        /// </summary>
        private static IEnumerable<byte> FormatFragment(FragmentCommandBlock fragment, byte commandBlockNumber)
        {
            foreach (var b in BitConverter.GetBytes(fragment.Offset))
            {
                yield return b;
            }
            yield return commandBlockNumber;
            foreach (var d in fragment.GetData())
            {
                yield return d;
            }
        }

        /// <summary>
        /// InputBufferOverflow fails at once, alongside DeviceWasRestarted and Unknown.
        /// CommandNotExecuted retries until the last attempt, and other codes are unsupported.
        /// </summary>
        private static bool IsCommandCompleted(DebugCommandStatus status, bool isLastAttempt)
        {
            switch (status)
            {
                case DebugCommandStatus.Ok:
                    return true;
                case DebugCommandStatus.DeviceWasRestarted:
                case DebugCommandStatus.InputBufferOverflow:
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
