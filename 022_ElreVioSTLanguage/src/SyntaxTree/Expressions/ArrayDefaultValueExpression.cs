/*
 * Represents an array initializer list, with its default value expressions serving directly as the
 * node's children for tree walks.
 */
namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public class ArrayDefaultValueExpression(int offset, int length, int line, int column, IEnumerable<IExpression> defaultExpressions) : BaseExpression(offset, length, line, column)
{
    public IEnumerable<IExpression> DefaultExpressions { get; } = defaultExpressions;

    public override IEnumerable<IExpression> Children => DefaultExpressions;
}
