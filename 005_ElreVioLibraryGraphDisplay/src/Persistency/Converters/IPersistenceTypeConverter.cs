/*
 * Declares a two-way converter between model and persisted objects with a check for each
 * direction; only converting back receives a ScreenNamesMapper.
 */
namespace ElreVio.LibraryGraphDisplay.Persistency.Converters
{
    public interface IPersistenceTypeConverter
    {
        object ConvertToPersistanceType(object modelObject);
        object ConvertToModelType(object persistanceObject, ScreenNamesMapper screenNamesMapper);
        bool CanConvert(object modelObject);
        bool CanConvertBack(object persistanceObject);
    }
}
