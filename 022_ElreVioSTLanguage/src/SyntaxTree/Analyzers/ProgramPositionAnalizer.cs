/*
 * Reports a program statement whose syntax node has any parent, so a program is accepted only as a
 * root node of the file.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class ProgramPositionAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (node.InnerNode is not ProgramStatement program)
                yield break;

            if (node?.Parent != null)
                yield return new(program.GeneralErrorPosition, Resources.ProgramError_ProgramCanBeDeclaredOnlyAtTopScope, environment.SourceFile);
        }
    }
}
