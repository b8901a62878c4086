/*
 * Type converter that returns one fixed resource text for any value and any target type, so a
 * property grid shows the same label instead of the list's contents.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using ElreVio.Visualization.Properties;

namespace ElreVio.Visualization
{
    internal sealed class ListTypeConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
                                         Type destinationType) => Resources.String64;
    }
}
