/*
 * Converts a signed byte to one wire byte and back, keeping the two's complement bit pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters {
    [Serializable]
    public sealed class SByteValueConverter : ITypeValueConverter, IObjectReference {
        private static readonly ITypeValueConverter _instance = new SByteValueConverter();

        public static ITypeValueConverter Instance {
            get {
                return _instance;
            }
        }

        private SByteValueConverter() {}

        public object ConvertTo(IEnumerable<byte> data) {
            // The unsigned byte is reinterpreted, so 0xFF reads as -1.
            return (SByte) data.ElementAt(0);
        }

        public IEnumerable<byte> ConvertFrom(object value) {
            // The value is widened to short, and the first of BitConverter's two bytes is kept. On
            // a little-endian host that is the low byte, so -1 becomes 0xFFFF and is sent as 0xFF.
            // Values outside -128 to 127 throw OverflowException.
            return BitConverter.GetBytes((short) Convert.ToSByte(value)).Take(1);
        }

        public object GetRealObject(StreamingContext context) {
            return _instance;
        }
    }
}
