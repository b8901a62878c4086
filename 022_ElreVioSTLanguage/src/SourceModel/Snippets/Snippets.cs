using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SourceModel.Snippets;

/// <summary>
/// Text to select after a snippet is inserted; the column counts from 1, the line from the
/// snippet's first line (0).
/// </summary>
public struct SelectionRange(int column, int length, int line)
{
    public int Column { get; } = column;
    public int Length { get; } = length;
    public int Line { get; } = line;
}

/// <summary>
/// A variable in scope; inputs and locals are told apart.
/// </summary>
internal class VariableSnippet(IVariable variable) : ISnippet
{
    public string Name => variable.Name;
    public string Description => $"{variable.Name}: {variable.Type}";
    public SelectionRange SelectionPosition => new(variable.Name.Length + 1, 0, 0);
    public string GetSourceForCurrentIdentation(int identation) => variable.Name;
    public int LinesCount => 1;
    public SnippetType Type => variable.Scope == VariableScope.Public ? SnippetType.InputVariable : SnippetType.LocalVariable;
}

/// <summary>
/// A call of a function with its arguments' names; the first argument is selected.
/// </summary>
internal class FunctionSnippet(IFunction function) : ISnippet
{
    public string Name => function.Name;
    public string Description => $"{function.Name}({string.Join(", ", function.Arguments.Select(a => $"{a.Name}: {a.Type}"))}): {function.Type}";
    public SelectionRange SelectionPosition => new(function.Name.Length + 2, function.Arguments.FirstOrDefault()?.Name.Length ?? 0, 0);
    public string GetSourceForCurrentIdentation(int identation) => $"{function.Name}({string.Join(", ", function.Arguments.Select(a => a.Name))})";
    public int LinesCount => 1;
    public SnippetType Type => SnippetType.Function;
}
