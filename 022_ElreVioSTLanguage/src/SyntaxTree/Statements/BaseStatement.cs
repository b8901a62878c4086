/*
 * Common base for statements. It holds a source position and a separate GeneralErrorPosition
 * element. Three constructors fill the same fields: from raw numbers plus an error element, from a
 * code element plus an error element, or from a single element that serves as both the span and
 * the error position.
 */
namespace ElreVio.STLanguage.SyntaxTree.Statements;

public abstract class BaseStatement : IStatement
{
    protected BaseStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition)
    {
        Offset = offset;
        Length = length;
        Line = line;
        Column = column;
        GeneralErrorPosition = generalErrorPosition;
    }
    
    protected BaseStatement(ICodeElement codeElement, ICodeElement generalErrorPosition)
    {
        Offset = codeElement.Offset;
        Length = codeElement.Length;
        Line = codeElement.Line;
        Column = codeElement.Column;
        GeneralErrorPosition = generalErrorPosition;
    }
    
    protected BaseStatement(ICodeElement codeElement)
    {
        Offset = codeElement.Offset;
        Length = codeElement.Length;
        Line = codeElement.Line;
        Column = codeElement.Column;
        GeneralErrorPosition = codeElement;
    }
    
    public int Offset { get; }
    public int Length { get; }
    public int Line { get; }
    public int Column { get; }
    /// <summary>
    /// The element that diagnostics point to. The first two constructors allow it to differ from
    /// the statement's own span; the third makes it the same element.
    /// </summary>
    public ICodeElement GeneralErrorPosition { get; }
    public abstract IEnumerable<ISyntaxNode> Children { get; }
}
