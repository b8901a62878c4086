/*
 * Converts a 32-bit float to four reversed bytes and back. The read side returns the number as
 * text formatted with the current culture, not as a float.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters {
    [Serializable]
    public sealed class SingleValueConverter : ITypeValueConverter, IObjectReference {
        private static readonly ITypeValueConverter _instance = new SingleValueConverter();

        public static ITypeValueConverter Instance {
            get {
                return _instance;
            }
        }

        private SingleValueConverter() {}

        public object ConvertTo(IEnumerable<byte> data) {
            // Needs at least four bytes. When more arrive, the first four of the reversed array
            // are used, which are the last four received.
            return BitConverter.ToSingle(data.Reverse().ToArray(), 0).ToString(CultureInfo.CurrentCulture);
        }

        public IEnumerable<byte> ConvertFrom(object value) {
            // Strings are parsed with the current culture, so their decimal separator must match
            // that culture.
            return BitConverter.GetBytes(Convert.ToSingle(value, CultureInfo.CurrentCulture)).Reverse();
        }

        public object GetRealObject(StreamingContext context) {
            return _instance;
        }
    }
}
