/*
 * A code element's place in source: offset and length, line and column.
 */
namespace ElreVio.STLanguage.SyntaxTree
{
    public interface ICodeElement
    {
        int Offset { get; }

        int Length { get; }

        int Line { get; }

        int Column { get; }
    }
}
