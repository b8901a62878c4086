using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SourceModel;

/// <summary>
/// An error at a place in a source file; line and column count from 1. Errors with the same
/// place and text are equal.
/// </summary>
public record ProgramError(int Offset, int Length, int Line, int Column, string Message, string SourceFile)
{
    public ProgramError(ICodeElement element, string message, string sourceFile)
        : this(element.Offset, element.Length, element.Line, element.Column, message, sourceFile)
    {
    }
}

/// <summary>
/// One input of a unit's signature.
/// </summary>
public record UnitInput(StType Type, string Name);
