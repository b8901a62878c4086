/*
 * Requires every input variable block to contain at least one declaration; an empty block is
 * reported at its general error position. Blocks of other declaration types are ignored.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    /// <summary>
    /// Validuje Input cast programu.
    /// </summary>
    public class VariableInputStatementAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is VariableStatement variableStatement &&
                variableStatement.Type == DeclarationType.Input))
            {
                yield break;
            }

            // Only direct children of the block are counted.
            if (!node.InnerNode.Children.OfType<DeclarationStatement>().Any())
            {
                yield return new ProgramError(variableStatement.GeneralErrorPosition, Resources.ProgramError_AtLeastOneInputVariableDeclarationIsRequired, environment.SourceFile);
            }
        }
    }
}
