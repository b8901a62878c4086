/*
 * Finds name clashes inside a function: local and input variable names are compared pairwise
 * ignoring case, with one error per matching pair placed at the pair's second variable. A separate
 * pass reports every variable named like the function itself.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Expressions;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class FunctionVariablesNamesDuplicationAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is FunctionStatement fs))           
                yield break;

            var localVars = fs.LocalVariables.Variables.SelectMany(d => d.Variables);
            var inputVars = fs.InputVariables.Variables.SelectMany(d => d.Variables);

            // Materialized once because the list is walked twice, by the pair search and by the
            // function-name check below.
            var allVars = localVars.Concat(inputVars).ToArray();
            var allPairs = AnalizerHelper.SelectAllPairs(allVars).Where(p => string.Equals(p.Item1.Name, p.Item2.Name, System.StringComparison.OrdinalIgnoreCase));

            foreach (var pair in allPairs)
            {
                var error = string.Format(Resources.ProgramError_VariableAlreadyDeclared, pair.Item2.Name);

                // Locals and inputs are merged above, so a name repeated across the two sections
                // is reported here as well as one repeated within a section.
                yield return new(pair.Item2, error, environment.SourceFile);
            }

            // Names are compared ignoring case, as the environment does, so a case difference
            // from the function name is reported too.
            foreach (var sameName in allVars.Where(v => string.Equals(v.Name, fs.Name, System.StringComparison.OrdinalIgnoreCase)))
            {
                yield return new(sameName.GeneralErrorPosition, Resources.ProgramError_CannotDeclareVariableWithFuncName, environment.SourceFile);
            }
        }
    }
}
