/*
 * Lets an element read and set which formatter kind applies to it.
 */
namespace ElreVio.GraphicInterfaces
{
    public interface IFormatterType
    {
        FormatterType FormatterType { get; set; }
    }
}
