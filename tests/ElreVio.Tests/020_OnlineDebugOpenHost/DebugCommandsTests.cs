using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Devices;
using ElreVio.OnlineDebugOpenHost;
using ElreVio.OnlineDebugOpenHost.Commands;
using ElreVio.OnlineDebugOpenHost.Events;
using Owen.General;
using Xunit;

namespace ElreVio.Tests.OnlineDebugOpenHost
{
    // One class: the toggle bit is shared by the whole process, so these run one after another.
    public class DebugCommandsTests
    {
        private static readonly CancellationToken Token = CancellationToken.None;
        private readonly CommandResponceParser _parser = new CommandResponceParser();
        /// <summary>
        /// The verify test expects this three-byte program to give a checksum of 6, and the
        /// read-info test expects the input buffer size of 4.
        /// </summary>
        private readonly DebugDevice _device = new DebugDevice { Program = new byte[] { 1, 2, 3 }, InputBufferSize = 4 };

        public DebugCommandsTests() => _device.OpenConnection();

        private sealed class Block : IUserProgramCommandBlock
        {
            private readonly byte[] _data;

            public Block(params byte[] data) => _data = data;

            /// <summary>
            /// Ceiling division: 6 bytes in fragments of 2 give 3 fragments, at offsets 0, 2 and 4,
            /// and an empty block gives none.
            /// </summary>
            public IEnumerable<FragmentCommandBlock> Pack(int size) => Enumerable.Range(0, (_data.Length + size - 1) / size)
                .Select(i => new FragmentCommandBlock(_data.Skip(i * size).Take(size), (ushort) (i * size)));

            public bool IsEmpty() => _data.Length == 0;
        }

        private sealed class Pauses : IAttemptTimeoutProvider
        {
            /// <summary>
            /// Three attempts with pauses of 1 keep the retry paths from slowing the tests.
            /// </summary>
            public IEnumerable<int> GetTimeoutBetweenAttempts() => new[] { 1, 1, 1 };
        }

        /// <summary>Answers each request with the next scripted reply, built from the request's header byte.</summary>
        private sealed class ScriptedTransport : IDebuggingTransport
        {
            private readonly Queue<Func<byte, byte[]>> _replies;

            public ScriptedTransport(params Func<byte, byte[]>[] replies) => _replies = new Queue<Func<byte, byte[]>>(replies);

            public void OpenConnection() { }

            public void CloseConnection() { }

            /// <summary>
            /// Each reply is built from the request's first byte, its header. A request beyond the
            /// scripted replies makes Dequeue throw.
            /// </summary>
            public Task<byte[]> SendData(IEnumerable<byte> data, CancellationToken token) => Task.FromResult(_replies.Dequeue()(data.First()));
        }

        [Fact]
        public async Task VerifyReturnsTheProgramChecksum()
        {
            Assert.Equal(6u, await new VerifyCommand(_device, _parser).Execute(Token));
        }

        [Fact]
        public async Task ReadDebugInfoReturnsTheDeviceBuffers()
        {
            var info = await new ReadDebugInfoCommand(_device, _parser).Execute(Token);

            Assert.Equal(new DeviceDebugInfo(new Version(1, 2, 3), 256, 4), info);
        }

        [Fact]
        public async Task StartDebugModeAndRunProgramReachTheDevice()
        {
            await new StartDebugModeCommand(_device, _parser).Execute(Token);
            await new RunProgramCommand(_device, _parser).Execute(Token);

            Assert.True(_device.InDebugMode);
            Assert.True(_device.IsRunning);
        }

        [Fact]
        public async Task WriteCommandBlockSendsEveryFragmentAndRaisesItsEvent()
        {
            var writer = new WriteUserProgramCommandBlock(_device, _parser, new DeviceDebugInfo(new Version(1, 0), 256, 4));
            var written = 0;

            using (DomainEvents.RegisterHandler<CommandBlockWasWrited>(_ => written++))
            {
                // Six bytes in fragments of 2 are three writes, yet the event is expected once for
                // the whole block.
                await writer.Execute(new Block(1, 2, 3, 4, 5, 6), 2, new Pauses(), Token);
            }

            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, _device.GetBlock(2));
            Assert.Equal(1, written);
            // A block whose bytes match the last one written needs no write. Changing one byte
            // makes it due again.
            Assert.False(writer.ShouldWriteCommandBlock(new Block(1, 2, 3, 4, 5, 6)));
            Assert.True(writer.ShouldWriteCommandBlock(new Block(1, 2, 3, 4, 5, 7)));
        }

        [Fact]
        public async Task ReadDataReturnsTheSnapshotTakenByUpdateData()
        {
            _device.Data = new byte[] { 42, 7 };
            // Reading fails until UpdateData has taken a snapshot.
            await Assert.ThrowsAsync<DebugCommandException>(() => new ReadDataCommand(_device, _parser).Execute(new Pauses(), Token));

            await new UpdateDataCommand(_device, _parser).Execute(new Pauses(), Token);
            var (fragment, offset, data) = await new ReadDataCommand(_device, _parser).Execute(new Pauses(), Token);

            Assert.Equal((byte) 0, fragment);
            Assert.Equal((ushort) 0, offset);
            Assert.Equal(new byte[] { 42, 7 }, data);
        }

        [Fact]
        public void ParserSplitsHeaderStatusAndPayloadAndRejectsShortReplies()
        {
            // 0x0D is 6 << 1 | 1: command 6 with the toggle bit set. The next byte, 4, is the
            // status, and the rest is payload.
            var reply = _parser.Parse(new byte[] { 0x0D, 4, 9 });

            Assert.Equal(new Header(6, true), reply.GetHeader());
            Assert.Equal(DebugCommandStatus.DataNotReady, reply.Status);
            Assert.Equal(new byte[] { 9 }, reply.GetCustomData());
            Assert.Throws<InvalidResponseException>(() => _parser.Parse(new byte[] { 0x0D }));
        }

        [Fact]
        public async Task ReplyToAnotherCommandIsNotTakenAsOwn()
        {
            // The first reply carries ReadData's number with the request's toggle bit, so only the
            // command number tells it apart. It must be skipped, and the second reply used.
            var transport = new ScriptedTransport(
                header => new byte[] { (byte) ((ReadDataCommand.Number << 1) | (header & 1)), 0, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA },
                header => new byte[] { header, 0, 1, 0, 0, 16, 0, 8, 0 });

            var info = await new ReadDebugInfoCommand(transport, _parser).Execute(Token);

            Assert.Equal(16, info.CommandBufferSize);
            Assert.Equal(8, info.InputBufferSize);
        }

        [Fact]
        public async Task RejectedLastReplyAndRefusingStatusesFailTheCommand()
        {
            // XOR 0x02 flips the lowest bit of the command number and keeps the toggle bit. All
            // three attempts then get another command's reply.
            var foreign = new Func<byte, byte[]>(header => new byte[] { (byte) (header ^ 0x02), 0 });
            await Assert.ThrowsAsync<CommandNotAcceptedException>(() => new RunProgramCommand(new ScriptedTransport(foreign, foreign, foreign), _parser).Execute(Token));

            // An empty program makes the device refuse debug mode with ProgramIsDisabled.
            _device.Program = new byte[0];
            var disabled = await Assert.ThrowsAsync<DebugCommandException>(() => new StartDebugModeCommand(_device, _parser).Execute(Token));
            Assert.Equal(DebugCommandStatus.ProgramIsDisabled, disabled.Status);
        }
    }
}
