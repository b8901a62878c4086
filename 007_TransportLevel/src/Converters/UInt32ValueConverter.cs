/*
 * Converts a 32-bit unsigned value to bytes and back, reversing BitConverter's byte order in each
 * direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters {
    [Serializable]
    public sealed class UInt32ValueConverter : ITypeValueConverter, IObjectReference {
        private static readonly ITypeValueConverter _instance = new UInt32ValueConverter();

        public static ITypeValueConverter Instance {
            get {
                return _instance;
            }
        }

        private UInt32ValueConverter() {}

        public object ConvertTo(IEnumerable<byte> data) {
            // Fewer than four bytes are zero-padded at the high end, so {0x01, 0x00} reads as 256
            // on a little-endian host. More than four bytes make the copy throw ArgumentException.
            var bytes = data.Reverse().ToArray();
            var convertedBuffer = new byte[4];
            Array.ConstrainedCopy(bytes, 0, convertedBuffer, 0, bytes.Length);
            return BitConverter.ToUInt32(convertedBuffer, 0);
        }

        public IEnumerable<byte> ConvertFrom(object value) {
            return BitConverter.GetBytes(Convert.ToUInt32(value)).Reverse();
        }

        public object GetRealObject(StreamingContext context) {
            return _instance;
        }
    }
}
