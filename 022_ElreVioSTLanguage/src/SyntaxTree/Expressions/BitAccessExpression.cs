/*
 * Access to a single bit of another expression, the bit number given as an integer literal; the
 * children are the accessed expression, then the bit.
 */
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public class BitAccessExpression(int offset, int length, int line, int column, IExpression child, IntegerExpression bit)
    : BaseExpression(offset, length, line, column)
{
    public override IEnumerable<IExpression> Children
    {
        get
        {
            yield return Child;
            yield return Bit;
        }
    }

    public IExpression Child { get; } = child;
    public IntegerExpression Bit { get; } = bit;
}
