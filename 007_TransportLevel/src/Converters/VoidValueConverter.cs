/*
 * Converter for values with no payload. Any value becomes zero bytes, and any data, even null,
 * reads back as an empty string. It is a serializable singleton that GetRealObject restores to the
 * shared instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters {
    [Serializable]
    public sealed class VoidValueConverter : ITypeValueConverter, IObjectReference {
        private static readonly ITypeValueConverter _instance = new VoidValueConverter();

        public static ITypeValueConverter Instance {
            get {
                return _instance;
            }
        }

        private VoidValueConverter() {}

        public object ConvertTo(IEnumerable<byte> data) {
            return string.Empty;
        }

        public IEnumerable<byte> ConvertFrom(object value) {
            return new byte[0];
        }

        public object GetRealObject(StreamingContext context) {
            return _instance;
        }
    }
}
