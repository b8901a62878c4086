using System.Linq;
using ElreVio.LibraryGraphDisplay.Models;

namespace ElreVio.LibraryGraphDisplay.Persistency.Converters
{
    /// <summary>
    /// Saves a dynamic text's texts as "value=text" lines.
    /// </summary>
    internal sealed class DynamicStringsGroupConverter : IPersistenceTypeConverter
    {
        public bool CanConvert(object modelObject) => modelObject is DynamicStringGroup;

        public bool CanConvertBack(object persistanceObject) => persistanceObject is string[];

        /// <summary>
        /// Example: value 3 with text "Off" is saved as "3=Off".
        /// </summary>
        public object ConvertToPersistanceType(object modelObject)
            => ((DynamicStringGroup)modelObject).DynamicStrings.Select(s => $"{s.BindedVariableValue}={s.StringValue}").ToArray();

        public object ConvertToModelType(object persistanceObject, ScreenNamesMapper screenNamesMapper) => new DynamicStringGroup
        {
            DynamicStrings = ((string[])persistanceObject).Select(l => l.Split(new[] { '=' }, 2))
                .Select(p => new DynamicString { BindedVariableValue = uint.Parse(p[0]), StringValue = p[1] }).ToList(),
        };
    }
}
