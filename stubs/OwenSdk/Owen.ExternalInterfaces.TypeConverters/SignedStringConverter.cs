// Stand-in for the IDE SDK's converter of a signed number and its decimal text; the number's own
// converter checks its range.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Owen.ExternalInterfaces.TypeConverters
{
    public class SignedStringConverter : TypeConverter
    {
        private readonly TypeConverter _valueConverter;

        public SignedStringConverter(TypeConverter valueConverter)
        {
            _valueConverter = valueConverter;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return _valueConverter.ConvertFromInvariantString(((string)value).Trim());
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
