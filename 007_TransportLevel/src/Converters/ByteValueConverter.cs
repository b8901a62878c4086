/*
 * Converts a one-byte field to a boxed byte and back. The shared instance is exposed through
 * Instance, and GetRealObject makes deserialization return that same instance instead of a new
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters {
    [Serializable]
    public sealed class ByteValueConverter : ITypeValueConverter, IObjectReference {
        private static readonly ITypeValueConverter _instance = new ByteValueConverter();

        public static ITypeValueConverter Instance {
            get {
                return _instance;
            }
        }

        private ByteValueConverter() {}

        public object ConvertTo(IEnumerable<byte> data) {
            // Only the first byte is read, so extra bytes are ignored and empty data throws
            // ArgumentOutOfRangeException.
            return data.ElementAt(0);
        }

        public IEnumerable<byte> ConvertFrom(object value) {
            return new[] { Convert.ToByte(value) };
        }

        public object GetRealObject(StreamingContext context) {
            return _instance;
        }
    }
}
