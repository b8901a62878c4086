/*
 * A parenthesised expression. It keeps the inner node as its only child and prints it wrapped in
 * parentheses, so the printed text keeps the explicit grouping.
 */
namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public class GroupingExpression(int offset, int length, int line, int column, IExpression innerExpression) : BaseExpression(offset, length, line, column)
{
    private readonly IExpression _innerExpression = innerExpression;

    public override IEnumerable<IExpression> Children
    {
        get
        {
            yield return _innerExpression;
        }
    }

    public IExpression InnerExpression => _innerExpression;

    public override string ToString()
    {
        return $"({_innerExpression})";
    }
}
