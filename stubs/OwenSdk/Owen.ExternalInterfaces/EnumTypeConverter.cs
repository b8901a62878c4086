// Stand-in for the IDE SDK's enum converter of the property grid: a member is shown by its Description
// attribute (of any name of its value).
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Owen.ExternalInterfaces
{
    public class EnumTypeConverter : EnumConverter
    {
        public EnumTypeConverter(Type type) : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var description = value == null ? null : EnumType.GetFields()
                .Where(field => field.IsLiteral && Equals(field.GetValue(null), value)).Select(GetDescription).FirstOrDefault(text => text != null);
            return destinationType == typeof(string) && description != null ? description : base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var field = EnumType.GetFields().FirstOrDefault(item => item.IsLiteral && GetDescription(item) == value as string);
            return field != null ? field.GetValue(null) : base.ConvertFrom(context, culture, value);
        }

        private static string GetDescription(System.Reflection.FieldInfo field)
        {
            return ((DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)))?.Description;
        }
    }
}
