/*
 * Checks each declaration statement for placement and naming. It must sit directly inside a
 * variable block, and every declared name must pass AnalizerHelper.IsIdentifierValid.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    /// <summary>
    /// Validuje deklaraci promenne.
    /// </summary>
    public class VariableDeclaraionAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is DeclarationStatement declaration))
            {
                yield break;
            }
            // A declaration with no parent, or with any parent other than a VariableStatement,
            // fails this check.
            if (!(node.Parent?.InnerNode is VariableStatement))
            {
                yield return new ProgramError(declaration, Resources.ProgramError_DeclarationsMustBeInVarBlocks, environment.SourceFile);
            }
            // One error is reported per invalid name, positioned at that variable, so a
            // declaration of several names can yield several errors.
            foreach (VariableInDeclarationStatement variable in declaration.Variables)
            {
                if (!AnalizerHelper.IsIdentifierValid(variable.Name))
                {
                    var errorMsg = string.Format(Resources.ProgramError_VariableNameContainsInvalidChars, variable.Name);
                    yield return new ProgramError(variable, errorMsg, environment.SourceFile);
                }
            }
        }
    }
}
