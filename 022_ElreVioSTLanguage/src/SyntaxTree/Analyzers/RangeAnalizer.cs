/*
 * Validates range expressions: both bounds must be integer literals, and the left must be strictly
 * lower than the right, so 1..5 passes while 5..5 and 5..1 fail.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Expressions;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class RangeAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is RangeExpression re))            
                yield break;
            
            // The node's type is set to undefined whether or not the bounds turn out valid.
            node.Type = StType.Undefined;
            var left = re.Left as IntegerExpression;
            var right = re.Right as IntegerExpression;

            // Each non-literal bound gets its own error, so one range can yield two; the order
            // check then needs both literals.
            if (left == null)
                yield return new(re.Left, Resources.ProgramError_MustBeIntLiteral, environment.SourceFile);
            if (right == null)
                yield return new(re.Right, Resources.ProgramError_MustBeIntLiteral, environment.SourceFile);

            if (left != null && right != null && left.Value >= right.Value)
                yield return new(re, Resources.ProgramError_LeftIsNotLowerThenRightInRange, environment.SourceFile);
        }
    }
}
