/*
 * An array type statement that adds dimension ranges to the type name kept by TypeStatement.
 */
namespace ElreVio.STLanguage.SyntaxTree.Statements;

public class ArrayTypeStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, string type, IList<ArrayRange> dimensions)
    : TypeStatement(offset, length, line, column, generalErrorPosition, type)
{
    public IList<ArrayRange> Dimensions { get; } = dimensions;
}
