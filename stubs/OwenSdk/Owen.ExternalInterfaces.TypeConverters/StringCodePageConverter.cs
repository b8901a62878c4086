// Stand-in for the IDE SDK's converter of a device string: only text that the device's code page can
// hold is taken.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace Owen.ExternalInterfaces.TypeConverters
{
    public class StringCodePageConverter : TypeConverter
    {
        private readonly Encoding _encoding;

        public StringCodePageConverter(int codePage)
        {
            _encoding = Encoding.GetEncoding(codePage, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = (string)value;
            _encoding.GetBytes(text);
            return text;
        }
    }
}
