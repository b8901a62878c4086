/*
 * Checks assignments whose target is an array element, such as arr[i] := v, against the variable
 * declared in the environment. Only the first index expression is examined: it must be present,
 * its analysed type must be equivalent to Int, and when it is an integer literal it must lie
 * inside the first declared range. Errors are produced lazily, as the returned sequence is
 * enumerated.
 */
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Expressions;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    /// <summary>
    /// Validuje prirazeni do promenne s adresou do pole.
    /// </summary>
    public class VariableArrayAssignmentTypeAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            // Priradieni musi byt do pola.
            if (!(node.InnerNode is AssignmentStatement assignment &&
                assignment.Target is ArrayAssignmentTarget array))
            {
                yield break;
            }
            // An undeclared target yields no error here; the code of
            // VariableAssignmentTypeAnalizer reports undeclared targets for every assignment.
            var variable = environment.GetVariable(assignment.Target.Identifier);
            if (variable == null)
            {
                yield break;
            }
            // Pole ma indexer s jednim argumentem.
            var firstInvocation = array.InvocationExpressions.FirstOrDefault();
            if (firstInvocation == null)
            {
                yield return new ProgramError(assignment.GeneralErrorPosition, Properties.Resources.ProgramError_ArrayValueAssignmentMustHaveAtleasOneArgument, environment.SourceFile);
                yield break;

            }
            // Argument musi byt unsigned integer.
            var invocationType = AnalizerHelper.SelectByInner(node.Children, firstInvocation).Type;
            // The index type is read from the analysed child node that wraps the index expression,
            // not from the expression itself.
            if (!StType.Int.AreEquivalent(invocationType))
            {
                yield return new ProgramError(firstInvocation, Properties.Resources.ProgramError_ArrayInvocationMustBeOfTypeUdint, environment.SourceFile);
            }
            // Index musi byt v ramci sirek dimenzi.
            if (firstInvocation is IntegerExpression idx)
            {
                // Only literal indexes are range-checked, and only against the first range;
                // computed indexes pass through.
                if (variable.Type is ArrayType arrayType && arrayType.Ranges.Count > 0)
                {
                    // Both bounds are inclusive: for ARRAY[1..3], arr[0] and arr[4] fail while
                    // arr[1] and arr[3] pass.
                    if ((long)idx.Value < arrayType.Ranges[0].Start || (long)idx.Value > arrayType.Ranges[0].End)
                    {
                        yield return new ProgramError(idx, Properties.Resources.ProgramError_ArrayInvocationMustBeWithinRange, environment.SourceFile);
                        yield break;
                    }
                }
            }
        }
    }
}
