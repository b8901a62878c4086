/*
 * A floating-point literal held in Value as a single-precision float.
 */
namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public class FloatExpression(int offset, int length, int line, int column, float value) : LiteralExpression<float>(offset, length, line, column, value);
