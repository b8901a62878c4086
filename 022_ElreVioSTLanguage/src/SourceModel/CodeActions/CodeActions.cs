using ElreVio.STLanguage.SyntaxTree;
using ElreVio.STLanguage.SyntaxTree.Symbols;

namespace ElreVio.STLanguage.SourceModel.CodeActions;

/// <summary>
/// An action the editor offers at the cursor.
/// </summary>
public interface ICodeAction
{
}

/// <summary>
/// Moves the editor to a place in a source file.
/// </summary>
public abstract class GotoCodeAction : ICodeAction, ICodeElement
{
    protected GotoCodeAction(ICodeElement element, string sourceFile)
        : this(element.Offset, element.Length, element.Line, element.Column, sourceFile)
    {
    }

    protected GotoCodeAction(int offset, int length, int line, int column, string sourceFile)
    {
        Offset = offset;
        Length = length;
        Line = line;
        Column = column;
        SourceFile = sourceFile;
    }

    public string SourceFile { get; }
    public int Offset { get; }
    public int Length { get; }
    public int Line { get; }
    public int Column { get; }
}

internal static class CodeActionFromSymbolFactory
{
    /// <summary>
    /// A call goes to the function's declaration, a declaration to each call, a variable to its
    /// declaration (the first symbol of that variable in its file).
    /// </summary>
    public static IEnumerable<ICodeAction> Create(ISymbol symbol, IEnumerable<ISymbol> moduleSymbols, string sourceFile)
    {
        bool SameFunction(IFunctionSymbol other, IFunctionSymbol s) =>
            string.Equals(other.Function.Name, s.Function.Name, System.StringComparison.OrdinalIgnoreCase);

        return symbol switch
        {
            FunctionInvocationSymbol call => moduleSymbols.OfType<FunctionDeclarationSymbol>()
                .Where(d => SameFunction(d, call)).Select(d => new GotoDefinitionAction(d, d.SourceFile)).ToArray(),
            FunctionDeclarationSymbol declaration => moduleSymbols.OfType<FunctionInvocationSymbol>()
                .Where(c => SameFunction(c, declaration)).Select(c => new GotoUsageAction(c, c.SourceFile)).ToArray(),
            VariableSymbol variable => moduleSymbols.OfType<VariableSymbol>()
                .Where(v => v.SourceFile == sourceFile && v.Variable == variable.Variable).Take(1)
                .Where(d => d != variable).Select(d => new GotoDefinitionAction(d, sourceFile)).ToArray(),
            _ => Enumerable.Empty<ICodeAction>()
        };
    }
}
