using System;

namespace ElreVio.LibraryGraphDisplay.Persistency.Converters
{
    /// <summary>
    /// Saves an enumeration value with its type, so it is read back as that type and not as a number.
    /// </summary>
    internal sealed class EnumConverter : IPersistenceTypeConverter
    {
        public bool CanConvert(object modelObject) => modelObject is Enum;

        public bool CanConvertBack(object persistanceObject) => persistanceObject is PersistenceEnum;

        public object ConvertToPersistanceType(object modelObject)
            => new PersistenceEnum { Type = modelObject.GetType().FullName, Value = Convert.ToInt64(modelObject) };

        public object ConvertToModelType(object persistanceObject, ScreenNamesMapper screenNamesMapper)
        {
            var value = (PersistenceEnum)persistanceObject;
            return Enum.ToObject(typeof(EnumConverter).Assembly.GetType(value.Type, true), value.Value);
        }
    }

    public sealed class PersistenceEnum
    {
        public string Type { get; set; }

        public long Value { get; set; }
    }
}
