/*
 * Assignment of an expression to a target, with the position taken from one code element.
 */
using ElreVio.STLanguage.SyntaxTree.Expressions;

namespace ElreVio.STLanguage.SyntaxTree.Statements;

public class AssignmentStatement(ICodeElement codeElement, ICodeElement generalErrorPosition, IAssignmentTarget target, IExpression expression) : BaseStatement(codeElement, generalErrorPosition)
{
    public IAssignmentTarget Target { get; } = target;
    public IExpression Expression { get; } = expression;
    /// <summary>
    /// Lists the target's own expressions first and the assigned value last; for an array element
    /// target, the index expressions come first, then the value.
    /// </summary>
    public override IEnumerable<ISyntaxNode> Children => Target.Expressions.Concat(Enumerable.Repeat(Expression, 1));
}
