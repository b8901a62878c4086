/*
 * Reports functions that share a name ignoring case among the direct children of a program,
 * emitting one error for each matching pair placed at the pair's second function.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class ProgramNamesDuplicationAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is ProgramStatement program))
                yield break;

            var allFunctions = program.Children.OfType<FunctionStatement>();
            var allPairs = AnalizerHelper.SelectAllPairs(allFunctions).Where(p => string.Equals(p.Item1.Name, p.Item2.Name, System.StringComparison.OrdinalIgnoreCase));

            foreach (var pair in allPairs)
            {                                
                // The message names the first function of the pair, whose spelling may differ in
                // case from the second.
                var error = string.Format(Resources.ProgramError_FunctionIsAlreadyDeclared, pair.Item1.Name);

                yield return new(pair.Item2, error, environment.SourceFile);
            }
        }
    }
}
