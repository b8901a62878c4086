/*
 * Type-checks every assignment statement. It looks up the target variable, works out the type that
 * the target accepts, and compares it with the analysed type of the right-hand side, reporting a
 * mismatch or an undeclared target. When the right-hand side is an InvalidExpression nothing is
 * reported, not even a missing variable, because that check comes before the null test.
 */
using ElreVio.STLanguage.SyntaxTree.Expressions;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.Properties;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    /// <summary>
    /// Validuje prirazeni do promennych.
    /// </summary>
    public class VariableAssignmentTypeAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is AssignmentStatement assignment))
            {
                yield break;
            }
            IVariable variable = environment.GetVariable(assignment.Target.Identifier);
            if (assignment.Expression is InvalidExpression)
            {
                yield break;
            }
            if (variable != null)
            {
                // The expression type is taken from the analysed child node that matches the
                // expression.
                StType expressionType = AnalizerHelper.SelectByInner(node.Children, assignment.Expression).Type;
                StType varType = TypeFromTarget(assignment.Target, variable);
                if (!varType.AreEquivalent(expressionType))
                {
                    string errorMsg = string.Format(Resources.ProgramError_CannotAssignExpressionOfTargetType, expressionType, varType);
                    yield return new ProgramError(assignment.GeneralErrorPosition, errorMsg, environment.SourceFile);
                }
            }
            else
            {
                string errorMsg = string.Format(Resources.ProgramError_VariableIsNotDeclared, assignment.Target.Identifier);
                yield return new ProgramError(assignment.GeneralErrorPosition, errorMsg, environment.SourceFile);
            }
        }

        /// <summary>
        /// Bit targets such as x.3 accept Bool. An element target on an array variable accepts the
        /// element type, so arr[2] of ARRAY OF INT accepts Int. Every other case, including an
        /// element target on a non-array variable, uses the declared type.
        /// </summary>
        private static StType TypeFromTarget(IAssignmentTarget target, IVariable variable)
        {
            var declaredType = variable.Type;
            return target switch
            {
                BitAssignmentTarget _ => StType.Bool,
                ArrayAssignmentTarget _ when declaredType is ArrayType arrayType => arrayType.ElementType,
                _ => variable.Type
            };
        }
    }
}
