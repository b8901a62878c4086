/*
 * Frames outgoing loader data and interprets the loader's reply. Encode streams the OwenProtocol
 * encoding and then appends byte 10. Decode returns quietly only on the single byte 85 and throws
 * in every other case.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using TransportLevel.Properties;

namespace TransportLevel {
    public sealed class LoaderProtocol {
        public static IEnumerable<byte> Encode(IEnumerable<byte> inData) {
            foreach (byte r in OwenProtocol.EncodeToOwen(inData)) {
                yield return r;
            }
            yield return 10;
        }

        public static void Decode(IEnumerable<byte> data) {
            var bytes = data.ToArray();
            if (bytes.Length == 1 && bytes[0] == 85) {
                return;
            }
            // A four-byte reply carries two big-endian 16-bit numbers. For example, 0x01 0x02 0x00
            // 0x05 gives device version 258 and loader version 5 on a little-endian host.
            if (bytes.Length == 4) {
                Array.Reverse(bytes, 0, 2);
                Array.Reverse(bytes, 2, 2);
                var loaderDeviceVersion = BitConverter.ToUInt16(bytes, 0);
                var loaderVersion = BitConverter.ToUInt16(bytes, 2);
                throw new LoaderProtocolException(Resources.WriteFirmwareError, loaderDeviceVersion, loaderVersion);
            }
            throw new NotSupportedException(Resources.String9);
        }
    }
}
