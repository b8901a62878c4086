using System.Collections.Generic;

namespace TransportLevel {
    /// <summary>
    /// The ASCII form of the serial protocol: a frame starts with '#' and carries each byte as two
    /// characters, 'G' plus the high nibble, then 'G' plus the low nibble. The caller ends the frame.
    /// </summary>
    public static class OwenProtocol {
        private const byte FrameStart = (byte) '#';
        private const byte NibbleBase = (byte) 'G';

        public static IEnumerable<byte> EncodeToOwen(IEnumerable<byte> data) {
            yield return FrameStart;
            foreach (var b in data) {
                yield return (byte) (NibbleBase + (b >> 4));
                yield return (byte) (NibbleBase + (b & 0x0F));
            }
        }
    }
}
