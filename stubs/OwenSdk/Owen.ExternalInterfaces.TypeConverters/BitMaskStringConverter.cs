// Stand-in for the IDE SDK's converter of an unsigned number and its bits as text ("00000101", one digit
// per bit of the type); the number's own converter checks its range.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Owen.ExternalInterfaces.TypeConverters
{
    public class BitMaskStringConverter : TypeConverter
    {
        private readonly TypeConverter _valueConverter;

        public BitMaskStringConverter(TypeConverter valueConverter)
        {
            _valueConverter = valueConverter;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var number = Convert.ToUInt64(((string)value).Trim(), 2);
            return _valueConverter.ConvertFromInvariantString(number.ToString(CultureInfo.InvariantCulture));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                return Convert.ToString((long)Convert.ToUInt64(value), 2).PadLeft(Marshal.SizeOf(value.GetType()) * 8, '0');
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
