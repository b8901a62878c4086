/*
 * Reports an error for every exit or continue statement that has no enclosing WHILE, REPEAT or
 * FOR. WithinCycle starts at the node itself and walks up the Parent chain. It returns true at the
 * first loop and false once it passes the root.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class CycleFlowControlStatementAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is CycleFlowControlStatement exit))
                yield break;

            if (!WithinCycle(node))
                yield return new ProgramError(exit, Resources.ProgramError_ExitMustBeWithinCycle, environment.SourceFile);
        }

        /// <summary>
        /// For example, an exit inside an IF inside a WHILE: the exit and the IF fall through to
        /// their parents, and the WHILE returns true.
        /// </summary>
        internal static bool WithinCycle(SyntaxNode node)
        {
            var parent = node.Parent;
            return node.InnerNode switch
            {
                WhileStatement _ => true,
                RepeatStatement _ => true,
                ForStatement _ => true,
                _ when parent != null => WithinCycle(parent),
                _ => false
            };
        }

    }
}
