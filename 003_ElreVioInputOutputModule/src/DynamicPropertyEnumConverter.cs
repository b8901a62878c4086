/*
 * Lets a property grid show enum values by their Description attribute text and read that text
 * back. It also trims the drop-down list to the values a device supports. When the edited object
 * is an IDeviceDescriptor, each enum field's DeviceBrowsable attributes are asked about the device
 * description, and a field rejected by any of them is left out. Otherwise the base enum list is
 * used unchanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.Attributes;

namespace ElreVio.InputOutputModule
{
	sealed class DynamicPropertyEnumConverter : EnumConverter
    {
        private readonly Type _enumType;
        public DynamicPropertyEnumConverter(Type type) : base(type) => _enumType = type;

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) => destinationType == typeof(string);

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            // A field without a Description gives value.ToString(), the plain enum name. An
            // integer with no named member makes Enum.GetName return null, and GetField(null) then
            // throws ArgumentNullException.
            int intvalue = Convert.ToInt32(value);
            string name = Enum.GetName(_enumType, intvalue);
            var field = _enumType.GetField(name);
            var converterAttribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
            return converterAttribute == null ? value.ToString() : converterAttribute.Description;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if(!(context.Instance is IDeviceDescriptor deviceDesriptor))
                return base.GetStandardValues(context);

            var newStandardValuesCollection = new ArrayList();
            var deviceDescription = deviceDesriptor.GetDeviceDescription();

            var standardValuesEnumerable = base.GetStandardValues(context);

            foreach(var standardValue in standardValuesEnumerable)
            {
                var fieldBrowsableAttributeEnumerable = Attribute.GetCustomAttributes(EnumType.GetField(Enum.GetName(EnumType, standardValue)), typeof(DeviceBrowsableAttribute)).Cast<DeviceBrowsableAttribute>();

                // A field with no DeviceBrowsable attribute is kept, because Any over an empty set
                // is false.
                if(fieldBrowsableAttributeEnumerable.Any(item => item.IsBrowsable(deviceDescription) == false))
                    continue;

                newStandardValuesCollection.Add(standardValue);
            }

            return new TypeConverter.StandardValuesCollection(newStandardValuesCollection);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Matching against each field's Description is exact and case-sensitive, and the first
            // match wins. If nothing matches, Enum.Parse reads the text as a member name or a
            // number, and it throws ArgumentException for anything else.
            var fieldInfoEnumerable = _enumType.GetFields()
                .Select(fi => new { fi = fi, dna = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) })
                .Where(e => e.dna != null && ((string)value) == e.dna.Description)
                .Select(e => e.fi);

            foreach(var fieldInfo in fieldInfoEnumerable)
                return Enum.Parse(_enumType, fieldInfo.Name);

            return Enum.Parse(_enumType, (string)value);
        }
    }
}
