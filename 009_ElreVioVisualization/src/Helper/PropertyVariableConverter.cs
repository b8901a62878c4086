/*
 * Turns a variable-valued property into display text: a variable descriptor shows its own
 * ToString, and anything else, null included, shows the localized empty-variable string.
 */
using Owen.ExternalInterfaces.Properties;
using Owen.ProgrammableRelay;

using System;
using System.ComponentModel;
using System.Globalization;

namespace ElreVio.Visualization.Helper;

internal sealed class PropertyVariableConverter : TypeConverter
{
    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
    {
        if (destinationType == typeof(String))
        {
            if ((value is IVariableDescriptor))
            {
                return value.ToString();
            }
            return Resources.EmptyVariable;
        }
        // Targets other than string follow the base TypeConverter rules.
        return base.ConvertTo(context, culture, value, destinationType);
    }
}
