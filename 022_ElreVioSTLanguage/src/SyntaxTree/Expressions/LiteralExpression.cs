/*
 * Generic base for constant nodes: Value is fixed at construction, there are no children, and
 * ToString prints Value's text.
 */
namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public abstract class LiteralExpression<T> : BaseExpression
{
    protected LiteralExpression(int offset, int length, int line, int column, T value) : base(offset, length, line, column)
    {
        Value = value;
    }
    
    public T Value { get; }

    public override IEnumerable<IExpression> Children => Enumerable.Empty<IExpression>();

    /// <summary>
    /// Interpolation formats with the current culture, so a float such as 1.5 may print as 1,5.
    /// </summary>
    public override string ToString() { return $"{Value}"; }
}
