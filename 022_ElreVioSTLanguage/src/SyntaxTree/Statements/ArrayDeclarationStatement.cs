/*
 * Declaration of array variables; it adds the list of dimension ranges to the variables, type name
 * and optional default value passed to DeclarationStatement.
 */
namespace ElreVio.STLanguage.SyntaxTree.Statements;

public class ArrayDeclarationStatement(int offset, int length, int line, int column,
    ICodeElement generalErrorPosition, IEnumerable<VariableInDeclarationStatement> variables, string type,
    IExpression? defaultValue, IList<ArrayRange> dimensions) : DeclarationStatement(offset, length, line, column,
    generalErrorPosition, variables, type, defaultValue)
{
    public IList<ArrayRange> Dimensions { get; } = dimensions;
}
