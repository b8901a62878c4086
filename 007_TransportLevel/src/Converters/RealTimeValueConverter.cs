/*
 * Converts a date and time to and from a packed block of clock registers. After the bytes are
 * reversed, the first one is a header: its high nibble counts the fields that follow and its low
 * nibble names the register where they start. Registers 0 to 6 then feed millisecond, second,
 * minute, hour, day, month and year minus 2000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TransportLevel.Interfaces;

namespace TransportLevel.Converters {
    [Serializable]
    public sealed class RealTimeValueConverter : ITypeValueConverter, IObjectReference {
        private static readonly ITypeValueConverter _instance = new RealTimeValueConverter();

        public static ITypeValueConverter Instance {
            get {
                return _instance;
            }
        }

        private RealTimeValueConverter() {}

        public object ConvertTo(IEnumerable<byte> data) {
            var bytes = data.Reverse().ToArray();
            var rtcRegisters = new Int32[7];
            var idx = 0;
            int shift = (bytes[idx++] & 0xF0) >> 4;
            int dataSelect = bytes[0] & 0x0F;
            while (shift > 0) {
                switch (shift) {
                    // The last field counted takes all remaining bytes, low byte first,
                    // e.g. 0x05 then 0x01 gives 5 + 256 = 261.
                    case 1:
                        int buf = 0;
                        int k = 0;
                        while (idx < bytes.Length) {
                            buf = buf + (bytes[idx++] << (8 * k));
                            k = k + 1;
                        }
                        rtcRegisters[dataSelect] = buf;
                        break;
                    default:
                        rtcRegisters[dataSelect] = bytes[idx++];
                        break;
                }
                shift = shift - 1;
                dataSelect = dataSelect + 1;
            }
            // Registers the header does not reach stay 0. DateTime rejects a zero month or day, so
            // the header must cover registers 4 and 5.
            return new DateTime(rtcRegisters[6] + 2000, rtcRegisters[5], rtcRegisters[4], rtcRegisters[3],
                                rtcRegisters[2], rtcRegisters[1], rtcRegisters[0]);
        }

        public IEnumerable<byte> ConvertFrom(object value) {
            var rtcRegisters = new Byte[7];
            DateTime time;
            // The value round-trips through its string form. Text that does not parse leaves time
            // at DateTime.MinValue, and its fields are written.
            DateTime.TryParse(value.ToString(), out time);
            // ConvertTo reads header 0x61 as six fields starting at register 1. Seconds through
            // year are sent, and the millisecond register is not.
            rtcRegisters[0] = 0x61;
            rtcRegisters[1] = (byte) time.Second;
            rtcRegisters[2] = (byte) time.Minute;
            rtcRegisters[3] = (byte) time.Hour;
            rtcRegisters[4] = (byte) time.Day;
            rtcRegisters[5] = (byte) time.Month;
            rtcRegisters[6] = (byte) (time.Year - 2000);
            // Reversing puts the header last on the wire. This matches ConvertTo, which reverses
            // the bytes before it reads the header.
            return rtcRegisters.Reverse();
        }

        public object GetRealObject(StreamingContext context) {
            return _instance;
        }
    }
}
