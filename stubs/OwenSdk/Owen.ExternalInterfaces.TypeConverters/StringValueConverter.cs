// Stand-in for the IDE SDK's converter of a string value and its text (the text as it is).
using System;
using System.ComponentModel;
using System.Globalization;

namespace Owen.ExternalInterfaces.TypeConverters
{
    public class StringValueConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return (string)value;
        }
    }
}
