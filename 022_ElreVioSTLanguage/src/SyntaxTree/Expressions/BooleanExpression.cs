/*
 * A boolean literal node; Value holds the bool, and ToString prints it.
 */
namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public class BooleanExpression(int offset, int length, int line, int column, bool value) : LiteralExpression<bool>(offset, length, line, column, value);
