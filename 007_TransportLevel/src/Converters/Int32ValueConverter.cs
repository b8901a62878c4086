/*
 * Converts a 32-bit signed value to bytes and back. Each direction reverses BitConverter's order,
 * so on a little-endian host the wire carries the most significant byte first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters {
    [Serializable]
    public sealed class Int32ValueConverter : ITypeValueConverter, IObjectReference {
        private static readonly ITypeValueConverter _instance = new Int32ValueConverter();

        public static ITypeValueConverter Instance {
            get {
                return _instance;
            }
        }

        private Int32ValueConverter() {}

        public object ConvertTo(IEnumerable<byte> data) {
            // Up to four bytes are accepted and zero-padded at the high end without sign
            // extension, so 0xFF 0xFF 0xFF reads as 16777215, not -1. Empty data gives 0.
            var bytes = data.Reverse().ToArray();
            if (bytes.Length > 4) {
                throw new ArgumentOutOfRangeException("data");
            }
            var convertedBuffer = new byte[4];
            Array.ConstrainedCopy(bytes, 0, convertedBuffer, 0, bytes.Length);
            return BitConverter.ToInt32(convertedBuffer, 0);
        }

        public IEnumerable<byte> ConvertFrom(object value) {
            return BitConverter.GetBytes(Convert.ToInt32(value)).Reverse();
        }

        public object GetRealObject(StreamingContext context) {
            return _instance;
        }
    }
}
