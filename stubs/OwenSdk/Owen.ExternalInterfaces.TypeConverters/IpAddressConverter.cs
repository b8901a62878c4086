// Stand-in for the IDE SDK's converter of an IPv4 address held in a UInt32 (first byte highest) and its
// dotted text.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Owen.ExternalInterfaces.TypeConverters
{
    public class IpAddressConverter : TypeConverter
    {
        public static IpAddressConverter Instance { get; } = new IpAddressConverter();

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var parts = ((string)value).Trim().Split('.');
            if (parts.Length != 4)
            {
                throw new FormatException((string)value);
            }
            return parts.Aggregate(0u, (address, part) => (address << 8) | byte.Parse(part, NumberStyles.None, CultureInfo.InvariantCulture));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                var address = Convert.ToUInt32(value);
                return string.Join(".", new[] { 24, 16, 8, 0 }.Select(shift => (address >> shift) & 0xFF));
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
