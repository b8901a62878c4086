using System;
using System.ComponentModel;
using System.Globalization;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.ValueObjects;

namespace ElreVio.ContainersVer2Module.Infrastructure.Adapters
{
    /// <summary>
    /// Converts an enumerated value to its text and back, through the container's strings that
    /// start at FirstStringIndex; only the first ValuesCount values are looked up.
    /// </summary>
    internal sealed class EnumTypeConverter : TypeConverter
    {
        public IEnumValueProvider EnumValueProvider { get; set; }

        public int FirstStringIndex { get; set; }

        public int ValuesCount { get; set; }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        /// <summary>
        /// A text that no value has is rejected with FormatException.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var pointer = EnumValueProvider.GetEnumValuePointer((string)value, FirstStringIndex, ValuesCount);
            if (pointer.Equals(EnumValuePointer.Empty))
                throw new FormatException((string)value);
            return pointer.Value;
        }

        /// <summary>
        /// A value without a text is shown as its number.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
                return EnumValueProvider.GetString(new EnumValuePointer(Convert.ToInt32(value), FirstStringIndex)) ?? Convert.ToString(value, culture);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
