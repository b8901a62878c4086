/*
 * Contract for a check that inspects a syntax node within an environment and returns the errors it
 * finds.
 */
using System.Collections.Generic;
using ElreVio.STLanguage.SourceModel;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public interface IExpressionAnalizer
    {
        IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment);
    }
}
