/*
 * A symbol-table entry for a variable. It pairs the variable with the position and source file
 * where it is recorded, and builds a description from the variable's name and type.
 */
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SyntaxTree.Symbols;

public class VariableSymbol(IVariable variable, int offset, int length, int line, int column, string sourceFile) : ISymbol
{
    /// <summary>
    /// Copies the four position fields from a code element and passes the source file through
    /// unchanged.
    /// </summary>
    public VariableSymbol(IVariable variable, ICodeElement element, string sourceFile) : this(variable, element.Offset, element.Length, element.Line, element.Column, sourceFile) { }
    
    /// <summary>
    /// For example, a variable x whose type prints as INT is described as "local variable x: INT".
    /// </summary>
    public string Description => $"local variable {Variable.Name}: {Variable.Type}";
    
    public IVariable Variable { get; } = variable;
    public int Offset { get; } = offset;
    public int Length { get; } = length;
    public int Line { get; } = line;
    public int Column { get; } = column;
    public string SourceFile { get; } = sourceFile;
}
