/*
 * Reports an error when an array element access gives a different number of indices than the array
 * variable declares ranges. Accesses to unknown or non-array variables produce nothing here. The
 * error is attached to the access expression.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class ArrayArityAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is ArrayIndexInvocationExpression arrayAccess))
                yield break;

            var maybeArray = environment.GetVariable(arrayAccess.Name);
            if (maybeArray is null)
                yield break;

            if (!(maybeArray.Type is Statements.ArrayType array))
                yield break;

            // For example, an array declared with two ranges but read as a[1] reports arity 2
            // against 1 in the message.
            var arrayArity = array.Ranges.Count;
            var accessArity = arrayAccess.InvocationExpressions.Count();
            if (arrayArity != accessArity)
            {
                var message = string.Format(Resources.ProgramError_ArrayElementAccessArgumentsCount, arrayArity, accessArity);
                yield return new ProgramError(arrayAccess, message, environment.SourceFile);
            }
        }
    }
}
