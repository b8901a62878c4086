using ElreVio.STLanguage.SourceModel;

namespace ElreVio.STLanguage.SyntaxTree;

/// <summary>
/// What the parser gives: the root statements of one file and its syntax errors.
/// </summary>
public class ParseSyntaxTree(IEnumerable<IStatement> rootStatements, IEnumerable<ProgramError> errors, string sourceFile, string sourceCode)
{
    public IEnumerable<IStatement> RootStatements { get; } = rootStatements;
    public IEnumerable<ProgramError> Errors { get; } = errors;
    public string SourceFile { get; } = sourceFile;
    public string SourceCode { get; } = sourceCode;
}
