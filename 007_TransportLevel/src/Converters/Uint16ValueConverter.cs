/*
 * Converts a 16-bit unsigned value to two bytes and back, reversing BitConverter's byte order in
 * each direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters {
    [Serializable]
    public sealed class Uint16ValueConverter : ITypeValueConverter, IObjectReference {
        private static readonly ITypeValueConverter _instance = new Uint16ValueConverter();

        public static ITypeValueConverter Instance {
            get {
                return _instance;
            }
        }

        private Uint16ValueConverter() {}

        public object ConvertTo(IEnumerable<byte> data) {
            // There is no padding, so fewer than two bytes throw ArgumentException. With more than
            // two, only the last two received count: {1, 2, 3} reads as 0x0203 (515).
            return BitConverter.ToUInt16(data.Reverse().ToArray(), 0);
        }

        public IEnumerable<byte> ConvertFrom(object value) {
            return BitConverter.GetBytes(Convert.ToUInt16(value)).Reverse();
        }

        public object GetRealObject(StreamingContext context) {
            return _instance;
        }
    }
}
