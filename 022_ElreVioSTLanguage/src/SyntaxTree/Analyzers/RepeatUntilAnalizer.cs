/*
 * Applies the ConditionalCycleAnalizer checks to repeat statements.
 */
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class RepeatUntilAnalizer : ConditionalCycleAnalizer<RepeatStatement>
    {
        public RepeatUntilAnalizer()
        {
        }
    }
}
