/*
 * Converts text to bytes in code page 1251 and back. The whole string's byte order is reversed on
 * the wire, so the first character travels last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters {
    [Serializable]
    public sealed class StringValueConverter : ITypeValueConverter, IObjectReference {
        private static readonly ITypeValueConverter _instance = new StringValueConverter();

        public static ITypeValueConverter Instance {
            get {
                return _instance;
            }
        }

        private StringValueConverter() {}

        public object ConvertTo(IEnumerable<byte> data) {
            return Encoding.GetEncoding(1251).GetString(data.Reverse().ToArray());
        }

        public IEnumerable<byte> ConvertFrom(object value) {
            // value.ToString() is what gets encoded, so any object is sent as its string form and
            // a null value throws.
            return Encoding.GetEncoding(1251).GetBytes(value.ToString()).Reverse();
        }

        public object GetRealObject(StreamingContext context) {
            return _instance;
        }
    }
}
