/*
 * Shows enum values in a property grid by their DescriptionAttribute text and turns that text back
 * into the enum value. Members without a description are handled by their plain names.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace ElreVio.Visualization.Helper {
  internal class PropertyGridEnumConverter : EnumConverter {
    private readonly Type _enumType;
    public PropertyGridEnumConverter(Type type) : base(type) {
      _enumType = type;
    }
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
      return destinationType == typeof (string);
    }
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
      // The value is converted through int to look up the member name, so it must be a defined
      // member; for example, member Red with Description "Red colour" gives "Red colour", and
      // without the attribute gives "Red".
      int g = Convert.ToInt32(value);
      string s = Enum.GetName(_enumType, g);
      FieldInfo fi = _enumType.GetField(s);
      var da = Attribute.GetCustomAttribute(fi, typeof (DescriptionAttribute)) as DescriptionAttribute;
      return da == null ? value.ToString() : da.Description;
    }
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
      return sourceType == typeof (string);
    }
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
      // Descriptions are matched first and compared with exact, case-sensitive string equality.
      foreach (FieldInfo fi in _enumType.GetFields()) {
        var da = Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) as DescriptionAttribute;
        if ((da != null) && ((string)value == da.Description))
          return Enum.Parse(_enumType, fi.Name);
      }
      // When no description matches, the text is parsed as a member name, and Enum.Parse throws if
      // it is not one.
      return Enum.Parse(_enumType, (string)value);
    }
  }
}
