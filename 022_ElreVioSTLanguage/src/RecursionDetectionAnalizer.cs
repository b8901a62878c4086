/*
 * Reports recursion when a compilation unit can reach itself through function invocations,
 * matching each call to a unit by name. It searches depth-first from the current unit. At each
 * step it first looks for a direct call back to that unit, then follows each call into the first
 * matching other unit, leaving out the unit it came from. The first error found ends the search,
 * so at most one error is yielded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree;
using ElreVio.STLanguage.SyntaxTree.Symbols;

namespace ElreVio.STLanguage
{
    internal class RecursionDetectionAnalizer
    {

        public IEnumerable<ProgramError> Analize(IEnumerable<ICompilationUnit> programUnits, ICompilationUnit current)
        {

            var error = FindRecursionInUnit(current, current, programUnits.Where(u => u != current));
            if (error != null)
            {
                yield return error;
            }

        }

        private ProgramError FindRecursionInUnit(ICompilationUnit unitToCheck, ICompilationUnit currentUnit, IEnumerable<ICompilationUnit> otherUnits)
        {

            var currentUnitInvocations = currentUnit.Symbols.OfType<FunctionInvocationSymbol>();

            //проверка прямого вызова this
            var selfInvocation = currentUnitInvocations.FirstOrDefault(i => IsInvocationOfUnit(i, unitToCheck));
            if (selfInvocation != null)
            {
                string message = string.Format(Properties.Resources.ProgramError_FunctionRecursion, unitToCheck.Name);

                return new ProgramError(selfInvocation, message, currentUnit.SourceFile);
            }

            foreach (var invocation in currentUnitInvocations)
            {
                var invokedUnit = otherUnits.FirstOrDefault(u => IsInvocationOfUnit(invocation, u));
                if (invokedUnit != null)
                {
                    // For example, when checking A, where A calls B and B calls A: A has no
                    // self-call, so the search enters B without A among the candidates, and B's
                    // call to A is reported against B's source file.
                    var error = FindRecursionInUnit(unitToCheck, invokedUnit, otherUnits.Where(u => u != currentUnit));
                    if (error != null)
                    {
                        return error;
                    }
                }
            }

            return null;
        }

        private bool IsInvocationOfUnit(FunctionInvocationSymbol func, ICompilationUnit unit)
        {
            // Names compare case-insensitively, so a call to "foo" matches a unit named "FOO".
            return func.Function.Name.Equals(unit.Name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
