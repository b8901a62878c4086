/*
 * Converts a 16-bit signed value to bytes and back. Both directions reverse BitConverter's byte
 * order, so on a little-endian host the most significant byte comes first on the wire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters {
    [Serializable]
    public sealed class Int16ValueConverter : ITypeValueConverter, IObjectReference {
        private static readonly Int16ValueConverter _instance = new Int16ValueConverter();

        public static Int16ValueConverter Instance {
            get {
                return _instance;
            }
        }

        private Int16ValueConverter() {}

        public object ConvertTo(IEnumerable<byte> data) {
            // Short input is zero-padded at the high end and not sign-extended: one byte 0xFF
            // reads as 255, not -1, and {0x12, 0x34} reads as 0x1234 (4660). More than two bytes
            // throw.
            var bytes = data.Reverse().ToArray();
            if (bytes.Length > 2) {
                throw new ArgumentOutOfRangeException("data");
            }
            var convertedBuffer = new byte[2];
            Array.ConstrainedCopy(bytes, 0, convertedBuffer, 0, bytes.Length);
            return BitConverter.ToInt16(convertedBuffer, 0);
        }

        public IEnumerable<byte> ConvertFrom(object value) {
            return BitConverter.GetBytes(Convert.ToInt16(value)).Reverse();
        }

        public object GetRealObject(StreamingContext context) {
            return _instance;
        }
    }
}
