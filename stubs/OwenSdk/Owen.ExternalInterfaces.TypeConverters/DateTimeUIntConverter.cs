// Stand-in for the IDE SDK's converter of a date and time held in a UInt32 (seconds since 1970-01-01)
// and its text in the given culture (short date, long time).
using System;
using System.ComponentModel;
using System.Globalization;

namespace Owen.ExternalInterfaces.TypeConverters
{
    public class DateTimeUIntConverter : TypeConverter
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var seconds = (DateTime.Parse(((string)value).Trim(), culture ?? CultureInfo.CurrentCulture) - Epoch).TotalSeconds;
            return checked((uint)seconds);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                return Epoch.AddSeconds(Convert.ToUInt32(value)).ToString("G", culture ?? CultureInfo.CurrentCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
