/*
 * Validates bit assignments such as x.5 := v. When the variable is declared it must be of type
 * Int, and the bit index may not exceed 31. Both errors can be reported for the same assignment.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    /// <summary>
    /// Validuje Bit prirazeni.
    /// </summary>
    public class VariableBitAssignmentTypeAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is AssignmentStatement assignment &&
                assignment.Target is BitAssignmentTarget bitAssignment))
            {
                yield break;
            }
            IVariable variable = environment.GetVariable(assignment.Target.Identifier);
            // An undeclared variable skips the type check here, but its bit index is still checked
            // below.
            if (variable != null && variable.Type != StType.Int)
            {
                string errorMsg = string.Format(Resources.ProgramError_CannotUseBitAssignmentToVariableOfType, variable.Type);
                yield return new ProgramError(assignment.GeneralErrorPosition, errorMsg, environment.SourceFile);
            }
            // Bits up to 31 are accepted, so x.31 passes and x.32 fails.
            if (bitAssignment.InvocationExpression.Value > 31)
            {
                yield return new ProgramError(assignment.GeneralErrorPosition, Resources.ProgramError_BitAccesssMustBeIntInRange, environment.SourceFile);
            }
        }
    }
}
