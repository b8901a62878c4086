/*
 * A call by name, with the argument expressions serving directly as the node's children.
 */
namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public class FunctionInvocationExpression(int offset, int length, int line, int column, IEnumerable<IExpression> arguments, string name)
    : BaseExpression(offset, length, line, column)
{
    public string Name { get; } = name;

    public override IEnumerable<IExpression> Children { get; } = arguments;
    
    public override string ToString()
    {
        // With no arguments, args is an empty string, which avoids Aggregate without a seed
        // throwing on an empty sequence; for example, arguments x and 1 print as f(x, 1).
        var args = Children.Any() ? Children.Select(c => c.ToString()).Aggregate((p,c) => p + ", " + c) : "";
        return $"{Name}({args})";
    }
}
