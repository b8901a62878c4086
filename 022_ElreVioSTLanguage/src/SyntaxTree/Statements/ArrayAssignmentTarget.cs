/*
 * Assignment target naming an array and the index expressions for the element assigned.
 */
using ElreVio.STLanguage.SyntaxTree.Expressions;

namespace ElreVio.STLanguage.SyntaxTree.Statements;

public class ArrayAssignmentTarget(string identifier, IEnumerable<IExpression> invocationExpressions) : IAssignmentTarget
{
    public string Identifier { get; } = identifier;
    public IEnumerable<IExpression> InvocationExpressions { get; } = invocationExpressions;


    /// <summary>
    /// Expressions exposes the same index sequence as untyped syntax nodes, which
    /// AssignmentStatement lists first among its children.
    /// </summary>
    public IEnumerable<ISyntaxNode> Expressions => InvocationExpressions;
}
