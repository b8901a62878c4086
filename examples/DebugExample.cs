using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Devices;
using ElreVio.OnlineDebugOpenHost;
using ElreVio.OnlineDebugOpenHost.Commands;

namespace Examples
{
    /// <summary>
    /// 020: the debug session's command order against the relay stand-in: verify, debug info, start debug
    /// mode, write a program block, update and read data, run.
    /// Usage: debug [program block bytes in hex]
    /// </summary>
    internal static class DebugExample
    {
        private sealed class Block : IUserProgramCommandBlock
        {
            private readonly byte[] _data;

            public Block(byte[] data) => _data = data;

            /// <summary>
            /// The fragment count is rounded up. For example, 40 bytes with a limit of 16 give
            /// fragments at offsets 0, 16 and 32, the last holding 8 bytes. Empty data gives no
            /// fragments.
            /// </summary>
            public IEnumerable<FragmentCommandBlock> Pack(int maxFragmentSize) =>
                Enumerable.Range(0, (_data.Length + maxFragmentSize - 1) / maxFragmentSize)
                    .Select(i => new FragmentCommandBlock(_data.Skip(i * maxFragmentSize).Take(maxFragmentSize), (ushort) (i * maxFragmentSize)));

            public bool IsEmpty() => _data.Length == 0;
        }

        private sealed class Pauses : IAttemptTimeoutProvider
        {
            public IEnumerable<int> GetTimeoutBetweenAttempts() => new[] { 50, 100, 200 };
        }

        public static int Run(string[] args)
        {
            // Each two hex digits make one byte. An odd trailing digit is dropped, and a non-hex
            // pair throws FormatException.
            var block = args.Length > 0 ? Enumerable.Range(0, args[0].Length / 2).Select(i => Convert.ToByte(args[0].Substring(2 * i, 2), 16)).ToArray()
                : Enumerable.Range(1, 40).Select(i => (byte) i).ToArray();
            var device = new DebugDevice { Program = new byte[] { 0x10, 0x20, 0x30 }, Data = new byte[] { 0x2A, 0x00, 0x01 } };
            var parser = new CommandResponceParser();
            var token = CancellationToken.None;
            device.OpenConnection();

            Console.WriteLine("Program checksum: " + new VerifyCommand(device, parser).Execute(token).Result);
            var info = new ReadDebugInfoCommand(device, parser).Execute(token).Result;
            Console.WriteLine($"Debug info: command buffer {info.CommandBufferSize}, input buffer {info.InputBufferSize}");
            // DebugDevice refuses debug mode while its Program is empty.
            new StartDebugModeCommand(device, parser).Execute(token).Wait();
            Console.WriteLine("Debug mode: " + device.InDebugMode);
            var writer = new WriteUserProgramCommandBlock(device, parser, info);
            writer.Execute(new Block(block), 1, new Pauses(), token).Wait();
            Console.WriteLine($"Block 1 written ({block.Length} bytes): {BitConverter.ToString(device.GetBlock(1))}; rewrite needed: {writer.ShouldWriteCommandBlock(new Block(block))}");
            // Against DebugDevice, ReadData answers DataNotReady until UpdateData has taken a
            // snapshot, so this order is required.
            new UpdateDataCommand(device, parser).Execute(new Pauses(), token).Wait();
            var (fragment, offset, data) = new ReadDataCommand(device, parser).Execute(new Pauses(), token).Result;
            Console.WriteLine($"Data fragment {fragment} at {offset}: {BitConverter.ToString(data)}");
            new RunProgramCommand(device, parser).Execute(token).Wait();
            Console.WriteLine("Running: " + device.IsRunning);
            device.CloseConnection();
            return 0;
        }
    }
}
