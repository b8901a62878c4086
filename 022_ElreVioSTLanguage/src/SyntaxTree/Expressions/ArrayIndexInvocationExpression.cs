/*
 * An indexed access to an array variable: it holds the variable node and its index expressions,
 * and copies Name from the variable when it is constructed.
 */
namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public class ArrayIndexInvocationExpression(int offset, int length, int line, int column, IEnumerable<IExpression> arguments, VariableExpression variable) : BaseExpression(offset, length, line, column)
{
    public string Name { get; } = variable.Name;
    
    /// <summary>
    /// The variable comes first, then each index expression in the order given.
    /// </summary>
    public override IEnumerable<IExpression> Children => Variable.ToEnumerable().Concat(InvocationExpressions);
    
    public VariableExpression Variable { get; } = variable;
    public IEnumerable<IExpression> InvocationExpressions { get; } = arguments;
}
