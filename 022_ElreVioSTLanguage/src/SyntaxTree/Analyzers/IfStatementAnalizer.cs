/*
 * Requires boolean conditions: it finds the syntax node that wraps the if condition and, for each
 * elsif child, its first expression node, and reports any whose type is not StType.Bool.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Expressions;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class IfStatementAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is IfStatement ifStatement))            
                yield break;

            // First throws if no child holds the condition, so the condition must be a direct
            // child of the if node.
            var condition = node.Children.First(ch => ch.InnerNode == ifStatement.Condition);

            if (condition.Type != StType.Bool)            
                yield return new(ifStatement.Condition, Resources.ProgramError_IfConditionShouldBeOfBoolType, environment.SourceFile);

            foreach (var elsif in node.Children.Where(n=>n.InnerNode is ElseIfStatement))
            {
                // The first expression child of an elsif node is taken as its condition.
                var child = elsif.Children.First(ch => ch.InnerNode is IExpression);

                if (child.Type != StType.Bool)
                    yield return new(child.InnerNode, Resources.ProgramError_ElsifConditionShouldBeOfBoolType, environment.SourceFile);
            }
        }
    }
}
