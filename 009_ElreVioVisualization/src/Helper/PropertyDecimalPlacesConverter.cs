using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Properties;

namespace ElreVio.Visualization.Helper;

/// <summary>Decimal places as the grid offers them: automatic, or a number (checked by the property's validator).</summary>
internal sealed class PropertyDecimalPlacesConverter : TypeConverter
{
    /// <summary>
    /// Only text is taken in; other source types go to the base converter.
    /// </summary>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
        sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

    /// <summary>
    /// Not exclusive: the list is offered, but other typed numbers still reach ConvertFrom and the
    /// validator.
    /// </summary>
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

    /// <summary>
    /// The automatic text first, then 0 to 7 (Range(0, 8) gives eight numbers from 0).
    /// </summary>
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) =>
        new StandardValuesCollection(new object[] { Resources.String62 }.Concat(Enumerable.Range(0, 8).Select(i => (object)i)).ToArray());

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        if (!(value is string text))
        {
            return base.ConvertFrom(context, culture, value);
        }
        // The automatic text matches in any case and comes back as the resource string itself; any
        // other text must be an integer, or int.Parse throws.
        object result = string.Equals(text, Resources.String62, StringComparison.CurrentCultureIgnoreCase) ? Resources.String62 : (object)int.Parse(text, culture);
        var element = (context?.PropertyDescriptor as ElementPropertyDescriptor)?.PropertyElement;
        // The validator may replace the value through the ref argument.
        if (context?.Instance is ControlElement control && element != null)
        {
            control.VerifyValue(ref result, element.PropertyValidator);
        }
        return result;
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) =>
        destinationType == typeof(string) ? Convert.ToString(value, culture) : base.ConvertTo(context, culture, value, destinationType);
}
