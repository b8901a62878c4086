/*
 * Assignment target for one bit of a named variable, the bit given as an integer literal.
 */
using ElreVio.STLanguage.SyntaxTree.Expressions;

namespace ElreVio.STLanguage.SyntaxTree.Statements;

public class BitAssignmentTarget(string identifier, IntegerExpression invocationExpression) : IAssignmentTarget
{
    public string Identifier { get; } = identifier;
    public IntegerExpression InvocationExpression { get; } = invocationExpression;

    /// <summary>
    /// Yields the bit literal as the only expression, so it appears among the assignment
    /// statement's children.
    /// </summary>
    public IEnumerable<ISyntaxNode> Expressions
    {
        get
        {
            yield return InvocationExpression;
        }
    }
}
