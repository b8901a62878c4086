/*
 * Common base for expression nodes. It stores a source position that is fixed at construction and
 * a mutable Type that stays Undefined until other code assigns it.
 */
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public abstract class BaseExpression: IExpression
{
    public StType Type { get; set; } = StType.Undefined;

    protected BaseExpression(int offset, int length, int line, int column)
    {
        Offset = offset;
        Length = length;
        Line = line;
        Column = column;
    }
    
    public int Offset { get; }
    public int Length { get; }
    public int Line { get; }
    public int Column { get; }

    /// <summary>
    /// This explicit interface implementation forwards the untyped ISyntaxNode.Children to the
    /// typed Children that each subclass defines.
    /// </summary>
    IEnumerable<ISyntaxNode> ISyntaxNode.Children => Children;
    public abstract IEnumerable<IExpression> Children { get; }
}
