// Stand-in for a relay in online-debug mode (020's IDebuggingTransport): it answers each command
// from the protocol as 020's commands read it. A request is one header byte (command number << 1 |
// toggle bit) and a payload; a reply echoes the header, then a status byte and the command's payload.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ElreVio.OnlineDebugOpenHost;
using ElreVio.OnlineDebugOpenHost.Commands;

namespace Devices
{
    public sealed class DebugDevice : IDebuggingTransport
    {
        private readonly Dictionary<byte, byte[]> _blocks = new Dictionary<byte, byte[]>();
        private bool _open;

        public Version Version { get; set; } = new Version(1, 2, 3);
        public ushort CommandBufferSize { get; set; } = 256;
        public ushort InputBufferSize { get; set; } = 16;
        public bool InDebugMode { get; private set; }
        public bool IsRunning { get; private set; }
        /// <summary>The variable values the program exposes; UpdateData takes a snapshot that ReadData returns.</summary>
        public byte[] Data { get; set; } = new byte[0];
        private byte[] _snapshot;

        /// <summary>The user program loaded in the device; Verify answers its byte sum.</summary>
        public byte[] Program { get; set; } = new byte[0];

        public byte[] GetBlock(byte number) => _blocks.TryGetValue(number, out var block) ? block : new byte[0];

        public void OpenConnection() => _open = true;

        public void CloseConnection() => _open = false;

        public Task<byte[]> SendData(IEnumerable<byte> data, CancellationToken token)
        {
            var request = data.ToArray();
            if (!_open || request.Length == 0)
            {
                return Task.FromException<byte[]>(new TimeoutException());
            }
            var (status, payload) = Execute((byte) (request[0] >> 1), request.Skip(1).ToArray());
            return Task.FromResult(new[] { request[0], (byte) status }.Concat(payload).ToArray());
        }

        private (DebugCommandStatus, IEnumerable<byte>) Execute(byte command, byte[] payload)
        {
            switch (command)
            {
                case VerifyCommand.Number:
                    if (Program.Length == 0)
                    {
                        return (DebugCommandStatus.ProgramNotExist, new byte[0]);
                    }
                    return (DebugCommandStatus.Ok, BitConverter.GetBytes((uint) Program.Sum(b => b)));
                case ReadDebugInfoCommand.Number:
                    return (DebugCommandStatus.Ok, new[] { (byte) Version.Major, (byte) Version.Minor, (byte) Version.Build }
                        .Concat(BitConverter.GetBytes(CommandBufferSize)).Concat(BitConverter.GetBytes(InputBufferSize)));
                case StartDebugModeCommand.Number:
                    if (Program.Length == 0)
                    {
                        return (DebugCommandStatus.ProgramIsDisabled, new byte[0]);
                    }
                    InDebugMode = true;
                    return (DebugCommandStatus.Ok, new byte[0]);
                case WriteUserProgramCommandBlock.Number:
                    if (payload.Length - 3 > InputBufferSize)
                    {
                        return (DebugCommandStatus.InputBufferOverflow, new byte[0]);
                    }
                    Write(payload[2], BitConverter.ToUInt16(payload, 0), payload.Skip(3).ToArray());
                    return (DebugCommandStatus.Ok, new byte[0]);
                case UpdateDataCommand.Number:
                    _snapshot = Data.ToArray();
                    return (DebugCommandStatus.Ok, new byte[0]);
                case ReadDataCommand.Number:
                    if (_snapshot == null)
                    {
                        return (DebugCommandStatus.DataNotReady, new byte[0]);
                    }
                    return (DebugCommandStatus.Ok, new byte[] { 0, 0, 0 }.Concat(_snapshot));
                case RunProgramCommand.Number:
                    IsRunning = true;
                    return (DebugCommandStatus.Ok, new byte[0]);
                default:
                    return (DebugCommandStatus.Unknown, new byte[0]);
            }
        }

        private void Write(byte blockNumber, ushort offset, byte[] data)
        {
            var block = GetBlock(blockNumber);
            if (block.Length < offset + data.Length)
            {
                Array.Resize(ref block, offset + data.Length);
            }
            Array.Copy(data, 0, block, offset, data.Length);
            _blocks[blockNumber] = block;
        }
    }
}
