/*
 * Reports a wrong-scope error for a function statement whose syntax node has a parent that is not
 * a program statement; a function node with no parent, at the root of the file, passes.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class FunctionPositionAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is FunctionStatement function))
                yield break;

            if (node.Parent is { } && node.Parent.InnerNode is not ProgramStatement)
                yield return new(function.GeneralErrorPosition, Resources.ProgramError_FunctionWrongScope, environment.SourceFile);
        }
    }
}
