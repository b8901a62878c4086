/*
 * Reports a program block unless its node's parent is a program statement and the block is that
 * parent's last child, so the block must close the program.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class ProgramBlockPositionAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if(node.InnerNode is not ProgramBlockStatement statement)
                yield break;

            // A block with no parent fails the first test, and the short-circuit keeps Parent from
            // being dereferenced then.
            if(node.Parent?.InnerNode is not ProgramStatement || node.Parent.Children.Last() != node)
                yield return new(statement.GeneralErrorPosition, Resources.ProgramError_BeginEndCanBeOnlyAtTheEndOfProgram, environment.SourceFile);
        }
    }
}
