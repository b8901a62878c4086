using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SyntaxTree.Symbols;

/// <summary>
/// The name of a function where it is declared.
/// </summary>
public class FunctionDeclarationSymbol(IFunction function, ICodeElement element, string sourceFile) : IFunctionSymbol
{
    public IFunction Function { get; } = function;
    /// <summary>
    /// For f with arguments a and b this reads "function f(a: A, b: B): R", with A, B and R being
    /// the types' text. With no arguments it reads "function f(): R".
    /// </summary>
    public string Description => $"function {Function.Name}({string.Join(", ", Function.Arguments.Select(a => $"{a.Name}: {a.Type}"))}): {Function.Type}";
    public string SourceFile { get; } = sourceFile;
    public int Offset { get; } = element.Offset;
    public int Length { get; } = element.Length;
    public int Line { get; } = element.Line;
    public int Column { get; } = element.Column;
}

/// <summary>
/// The name of a function where it is called.
/// </summary>
public class FunctionInvocationSymbol(IFunction function, int offset, int length, int line, int column, string sourceFile) : IFunctionSymbol
{
    public IFunction Function { get; } = function;
    /// <summary>
    /// Unlike the declaration, a call's description lists no arguments.
    /// </summary>
    public string Description => $"call of {Function.Name}: {Function.Type}";
    public string SourceFile { get; } = sourceFile;
    public int Offset { get; } = offset;
    public int Length { get; } = length;
    public int Line { get; } = line;
    public int Column { get; } = column;
}
