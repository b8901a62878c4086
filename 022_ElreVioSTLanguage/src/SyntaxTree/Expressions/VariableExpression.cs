/*
 * A reference to a variable by name, with no children; ToString returns the bare name.
 */
namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public class VariableExpression(int offset, int length, int line, int column, string name) : BaseExpression(offset, length, line, column)
{
    /// <summary>
    /// This constructor copies the four position fields from an existing code element, so callers
    /// need not unpack them.
    /// </summary>
    public VariableExpression(ICodeElement element, string name) : this(element.Offset, element.Length, element.Line, element.Column, name)
    {
    }

    public string Name { get; } = name;
    public override IEnumerable<IExpression> Children => Enumerable.Empty<IExpression>();

    public override string ToString()
    {
        return Name;
    }
}
