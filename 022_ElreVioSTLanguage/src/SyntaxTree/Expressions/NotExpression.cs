/*
 * Logical not over one operand; that operand is the only child and has no other public accessor.
 */
namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public class NotExpression(int offset, int length, int line, int column, IExpression expression) : BaseExpression(offset, length, line, column)
{
    private readonly IExpression _expression = expression;
    
    public override IEnumerable<IExpression> Children
    {
        get
        {
            yield return _expression;
        }
    }

    public override string ToString()
    {
        // Prints as a word followed by the operand, for example "not x".
        return $"not {_expression}";
    }
}
