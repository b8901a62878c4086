// Stand-in for the IDE SDK's converter of a phone number held in a Single and its text of digits.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Owen.ExternalInterfaces.TypeConverters
{
    public class StringFloatConverter : TypeConverter
    {
        public static StringFloatConverter Instance { get; } = new StringFloatConverter();

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = ((string)value).Trim();
            if (text.Length == 0 || !text.All(char.IsDigit))
            {
                throw new FormatException(text);
            }
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                return Convert.ToSingle(value).ToString("0", CultureInfo.InvariantCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
