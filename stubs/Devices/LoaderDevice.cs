// Stand-in for a device's firmware loader on a serial line (007's LoaderProtocol): it reads frames of
// '#' and nibble characters ('G' + nibble) ended by byte 10, and answers 85 to each frame it can
// decode; to one it cannot, it answers the 4-byte failure report (loader versions, high byte first).
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Devices
{
    public sealed class LoaderDevice
    {
        private readonly PseudoTerminal _line;
        private readonly Thread _thread;

        public ushort DeviceLoaderVersion { get; set; } = 0x0102;
        public ushort LoaderVersion { get; set; } = 0x0103;

        /// <summary>The payloads decoded so far, in order.</summary>
        public List<byte[]> Received { get; } = new List<byte[]>();

        public LoaderDevice(PseudoTerminal line)
        {
            _line = line;
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        private void Serve()
        {
            var frame = new List<byte>();
            int b;
            while ((b = _line.ReadByte()) >= 0)
            {
                if (b != 10)
                {
                    frame.Add((byte) b);
                    continue;
                }
                var payload = Decode(frame);
                frame.Clear();
                if (payload != null)
                {
                    lock (Received)
                    {
                        Received.Add(payload);
                    }
                    _line.Write(new byte[] { 85 });
                }
                else
                {
                    _line.Write(new[] { (byte) (DeviceLoaderVersion >> 8), (byte) DeviceLoaderVersion, (byte) (LoaderVersion >> 8), (byte) LoaderVersion });
                }
            }
        }

        private static byte[] Decode(List<byte> frame)
        {
            if (frame.Count == 0 || frame[0] != '#' || frame.Count % 2 == 0 || frame.Skip(1).Any(c => c < 'G' || c > 'V'))
            {
                return null;
            }
            var payload = new byte[(frame.Count - 1) / 2];
            for (var i = 0; i < payload.Length; i++)
            {
                payload[i] = (byte) (((frame[1 + 2 * i] - 'G') << 4) | (frame[2 + 2 * i] - 'G'));
            }
            return payload;
        }
    }
}
