/*
 * Holds the per-function lookup tables that code generation needs: the stack position of each
 * variable and the index range of each array variable. The constructor builds both tables once
 * from the function's arguments and locals. Both tables are keyed by lower-cased names, and every
 * query lower-cases its argument, so lookups ignore case. A name missing from a table raises
 * CompilationException with the "variable is not declared" message; IsArrayVariable is the one
 * query that answers false instead.
 */
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.SyntaxTree.Statements;
using ElreVio.STLanguage.Properties;

namespace ElreVio.STLanguage.Backend.Environments
{
    internal class FunctionCompilationEnvironment
    {
        /// <summary>
        /// Lower-cased variable name to its single index range; only array-typed arguments and
        /// locals appear here.
        /// </summary>
        private IReadOnlyDictionary<string, ArrayRange> _arrayVariablesToRanges;

        private IReadOnlyDictionary<string, int> _variableToStackLocation;

        public IFunction Function { get; }

        public ushort NetworkNumber { get; }

        public FunctionCompilationEnvironment(IFunction function, ushort networkNumber)
        {
            // Stack positions come from StackCalculationService; this class only reads the
            // resulting map.
            _variableToStackLocation = StackCalculationService.CalculateStackPositions(function);

            // Arguments come before locals. ToDictionary throws if two array variables share a
            // name when case is ignored, and Single throws if an array type has other than exactly
            // one range.
            _arrayVariablesToRanges = function.Arguments.Concat(function.Locals)
                                                        .Select(v => (name: v.Name.ToLower(), type: v.Type))
                                                        .Where(v => v.type is ArrayType)
                                                        .ToDictionary(v => v.name, v => ((ArrayType)v.type).Ranges.Single());    

            Function = function;
            NetworkNumber = networkNumber;
        }

        public int GetVariableStackPosition(string variableName)
        {
            if (!_variableToStackLocation.TryGetValue(variableName.ToLower(), out var position))
            {
                throw new CompilationException(Resources.ProgramError_VariableIsNotDeclared.Format(variableName));
            }

            return position;
        }

        public bool IsArrayVariable(string variableName)
        {
            // Never throws: an undeclared name and a declared non-array name both give false.
            return _arrayVariablesToRanges.ContainsKey(variableName.ToLower());
        }

        public int GetArraySizeByName(string arrayVariableName)
        {
            var range = GetRangeForVariable(arrayVariableName);

            // The range is inclusive at both ends, so Start 1 and End 10 give 10 elements, and
            // Start 0 and End 0 give 1.
            return range.End - range.Start + 1;
        }

        private ArrayRange GetRangeForVariable(string variableName)
        {
            if (!_arrayVariablesToRanges.TryGetValue(variableName.ToLower(), out var range))
            {
                throw new CompilationException(Resources.ProgramError_VariableIsNotDeclared.Format(variableName));
            }

            return range;
        }
    }
}
