/*
 * Enforces that a function's declarations come first: any direct child of a function, other than
 * empty, variable or type statements, that starts before the last variable statement is reported
 * as a statement before declarations.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class FunctionsStatementsOrderAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is FunctionStatement function))
                yield break;

            var nodes = function.Children.ToArray();

            var varDeclarations = nodes.OfType<VariableStatement>();

            // A function without variable statements has nothing to order, and Max below would
            // throw on an empty sequence.
            if (!varDeclarations.Any())
                yield break;

            var lastVariableStatementOffset = varDeclarations.Max(s => s.Offset);

            // Example: a var block at offset 0, an assignment at 10 and a var block at 20 give a
            // last offset of 20, so the assignment is flagged.
            var error = nodes.Where(n => n is not EmptyStatement)
                             .Where(n => n is not VariableStatement)
                             .Where(n => n is not TypeStatement)
                             .Where(n => n.Offset < lastVariableStatementOffset)
                             .OfType<BaseStatement>()
                             .ToArray();

            foreach (var e in error)
                yield return new(e.GeneralErrorPosition, Resources.ProgramError_CantHaveStatementsBeforeDeclarations, environment.SourceFile);
        }
    }
}
