// Stand-in for the IDE SDK's enum converter: shows an enum value by its description.
using System;
using System.ComponentModel;
using System.Globalization;
using Owen.General;

namespace Owen.ExternalInterfaces
{
    public class EnumTypeConverter : EnumConverter
    {
        public EnumTypeConverter(Type type) : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return destinationType == typeof(string) && value is Enum enumValue
                ? EnumHelper.GetDescription(enumValue)
                : base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
