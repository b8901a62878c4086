/*
 * Unary minus over one operand, which is its single child and also exposed as Expression.
 */
namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public class NegationExpression(int offset, int length, int line, int column, IExpression expression) : BaseExpression(offset, length, line, column)
{
    private readonly IExpression _expression = expression;

    public override IEnumerable<IExpression> Children
    {
        get
        {
            yield return _expression;
        }
    }

    public IExpression Expression => _expression;

    public override string ToString()
    {
        // No parentheses are added, so negating a sum prints as -a + b unless the operand is a
        // GroupingExpression.
        return $"-{_expression}";
    }
}
