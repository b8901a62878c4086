/*
 * An integer literal stored as an unsigned 32-bit value, so Value itself never holds a negative
 * number.
 */
namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public class IntegerExpression : LiteralExpression<uint>
{
    public IntegerExpression(int offset, int length, int line, int column, uint value) : base(offset, length, line, column, value)
    {
    }
}
