/*
 * A located symbol with a description and its source file.
 */
namespace ElreVio.STLanguage.SyntaxTree.Symbols
{
    public interface ISymbol : ICodeElement
    {
        string Description { get; }
        string SourceFile { get; }
    }
}
