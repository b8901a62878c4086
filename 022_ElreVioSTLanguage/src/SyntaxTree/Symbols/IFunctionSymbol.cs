/*
 * A symbol that also carries the IFunction it refers to.
 */
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SyntaxTree.Symbols
{
    public interface IFunctionSymbol : ISymbol, ICodeElement
    {
        IFunction Function { get; }
    }
}
