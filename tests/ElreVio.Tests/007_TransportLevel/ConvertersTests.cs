using System;
using System.Linq;
using TransportLevel;
using TransportLevel.Converters;
using Xunit;

namespace ElreVio.Tests.TransportLevel
{
    public class ConvertersTests
    {
        private enum Mode { Off, On }

        private static object RoundTrip(Type type, object value)
        {
            var converter = Converters.GetValueConverterByType(type);
            return converter.ConvertTo(converter.ConvertFrom(value));
        }

        [Fact]
        public void EachListedTypeGoesToDeviceBytesAndBack()
        {
            Assert.Equal("Реле-1", RoundTrip(typeof(string), "Реле-1"));
            Assert.Equal((ushort) 65000, RoundTrip(typeof(ushort), (ushort) 65000));
            Assert.Equal((byte) 200, RoundTrip(typeof(byte), (byte) 200));
            Assert.Equal((sbyte) -5, RoundTrip(typeof(sbyte), (sbyte) -5));
            Assert.Equal(4000000000u, RoundTrip(typeof(uint), 4000000000u));
            Assert.Equal(-123456, RoundTrip(typeof(int), -123456));
            // The float comes back as text, so it is parsed before comparing.
            Assert.Equal(3.5f, float.Parse((string) RoundTrip(typeof(float), 3.5f)));
            Assert.Empty(Converters.GetValueConverterByType(typeof(void)).ConvertFrom(null));
            // The enum goes as its numeric value: On comes back as byte 1.
            Assert.Equal((byte) 1, RoundTrip(typeof(Mode), Mode.On));
        }

        [Fact]
        public void StringsTravelInCodePage1251LastCharacterFirst()
        {
            // "1" (0x31) comes first, so the last character leads.
            Assert.Equal(new byte[] { 0x31, 0xC0 }, Converters.GetValueConverterByType(typeof(string)).ConvertFrom("А1"));
        }

        [Fact]
        public void NegativeShortReadsBackNegative()
        {
            var converter = Converters.GetValueConverterByType(typeof(short));

            // Two's complement, high byte first: -2 is 0xFF 0xFE and reads back signed.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, converter.ConvertFrom(-2));
            Assert.Equal((short) -2, converter.ConvertTo(new byte[] { 0xFF, 0xFE }));
        }

        [Fact]
        public void RealTimeClockLastFieldSpansSeveralBytes()
        {
            var converter = Converters.GetValueConverterByType(typeof(TypeRealTime));
            var time = new DateTime(2024, 5, 17, 13, 45, 30);

            Assert.Equal(time, converter.ConvertTo(converter.ConvertFrom(time)));
            // Year 24 sent over two bytes (0x00 0x18 on the wire, last field first) reads 2024, not 2280.
            Assert.Equal(2024, ((DateTime) converter.ConvertTo(new byte[] { 0x00, 0x18, 5, 17, 13, 45, 30, 0x61 })).Year);
        }

        [Fact]
        public void UnknownTypeIsNotSupported()
        {
            var error = Assert.Throws<NotSupportedException>(() => Converters.GetValueConverterByType(typeof(decimal)));

            Assert.Contains(typeof(decimal).ToString(), error.Message);
        }

        [Fact]
        public void ParameterErrorMessageCarriesTheCode()
        {
            Assert.Contains("17", new ErrorParameterException(17).Message);
        }
    }
}
