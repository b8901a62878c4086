using System;
using System.ComponentModel;
using System.Globalization;
using ElreVio.Visualization.Elements.ElementProperties;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Helper;

/// <summary>
/// A property's value as the grid shows and takes it: a bound variable by its name, a number by the property's
/// type; text typed in goes through the property's validator.
/// </summary>
internal sealed class PropertyGridValueConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
        sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        if (!(value is string text))
        {
            return base.ConvertFrom(context, culture, value);
        }
        var element = (context?.PropertyDescriptor as ElementPropertyDescriptor)?.PropertyElement;
        // Without a property element the text is kept exactly as typed.
        object result = element == null ? text : Parse(text, element.TypeProperty, culture);
        // Checked only when a ControlElement is edited; the validator may replace the value
        // through ref.
        if (context?.Instance is ControlElement control && element != null)
        {
            control.VerifyValue(ref result, element.PropertyValidator);
        }
        return result;
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        if (destinationType == typeof(string))
        {
            // A bound variable shows as its own ToString text; other values are formatted with the
            // culture.
            return value is IVariableDescriptor ? value.ToString() : Convert.ToString(value, culture);
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }

    private static object Parse(string text, VariableType type, CultureInfo culture)
    {
        switch (type)
        {
            // A malformed float throws rather than falling back to text.
            case VariableType.Float:
                return float.Parse(text, NumberStyles.Float, culture);
            case VariableType.String:
            case VariableType.TSTRING_ARRAY:
            case VariableType.Hidden:
                return text;
            default:
                // Text that is not an integer stays text, so "abc" comes back as "abc" and not as
                // an error.
                return int.TryParse(text, NumberStyles.Integer, culture, out var number) ? number : (object)text;
        }
    }
}
