/*
 * A node that carries only a source position, with no value and no children, so a tree walk goes
 * no deeper here.
 */
namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public class InvalidExpression: BaseExpression
{
    public InvalidExpression(int offset, int length, int line, int column) : base(offset, length, line, column)
    {
    }

    public override IEnumerable<IExpression> Children => Enumerable.Empty<IExpression>();
}
