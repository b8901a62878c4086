// Stand-in for the IDE SDK's converter of a Single and its text in the given culture.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Owen.ExternalInterfaces.TypeConverters
{
    public class FloatStringConverter : TypeConverter
    {
        public static FloatStringConverter Instance { get; } = new FloatStringConverter();

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return float.Parse(((string)value).Trim(), NumberStyles.Float, culture ?? CultureInfo.CurrentCulture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                return Convert.ToSingle(value).ToString(culture ?? CultureInfo.CurrentCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
