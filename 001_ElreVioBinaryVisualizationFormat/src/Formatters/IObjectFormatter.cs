/*
 * Contract for turning one reference-type value into a single FormatObject.
 */
using OwenFormatTreePacker;

namespace ElreVio.BinaryVisualizationFormat.Formatters
{
    public interface IObjectFormatter<T> where T : class
    {
        FormatObject MakeFormattedObject(T valueToFormat);
    }
}
