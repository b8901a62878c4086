// Stand-in for the IDE SDK's converter helper: a value written in a description file (invariant text),
// or the default when there is no text.
using System.ComponentModel;

namespace Owen.ExternalInterfaces.TypeConverters
{
    public static class TypeConverterExtensions
    {
        public static object ConvertFromStringOrDefault(this TypeConverter converter, string text, object defaultValue)
        {
            return string.IsNullOrEmpty(text) ? defaultValue : converter.ConvertFromInvariantString(text);
        }
    }
}
