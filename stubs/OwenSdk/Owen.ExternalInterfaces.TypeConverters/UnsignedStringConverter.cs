// Stand-in for the IDE SDK's converter of an unsigned number and its text, decimal or hexadecimal
// ("0x1F"); the number's own converter checks its range.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Owen.ExternalInterfaces.TypeConverters
{
    public class UnsignedStringConverter : TypeConverter
    {
        private readonly TypeConverter _valueConverter;

        public UnsignedStringConverter(TypeConverter valueConverter)
        {
            _valueConverter = valueConverter;
        }

        public bool HexFormat { get; set; }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = ((string)value).Trim();
            if (HexFormat)
            {
                var digits = text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? text.Substring(2) : text;
                text = ulong.Parse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            return _valueConverter.ConvertFromInvariantString(text);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                return HexFormat ? "0x" + Convert.ToUInt64(value).ToString("X") : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
