/*
 * Holds the built-in functions of the language together with the backend operations that carry out
 * each one. The static constructor builds one list of function and operation pairs and derives two
 * tables from it: PredefinedFunctions keyed by name, and a private table keyed by the same
 * function objects. Because both tables share those objects, any function taken from
 * PredefinedFunctions can be passed straight to GetFunctionOperations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.Backend;
using ElreVio.STLanguage.Backend.Operations;
using ElreVio.STLanguage.SyntaxTree.Statements;
using static ElreVio.STLanguage.SyntaxTree.Statements.StType;
using static ElreVio.STLanguage.SyntaxTree.Statements.VariableScope;

namespace ElreVio.STLanguage.SourceModel;

internal static class PredefinedFunctionsManager
{
    /// <summary>
    /// Keys are the function names exactly as written in the list. They are all lower case, which
    /// matches the lower-cased names that ProgramEnvironment looks up.
    /// </summary>
    public static IReadOnlyDictionary<string, IFunction> PredefinedFunctions { get; }

    /// <summary>
    /// Maps each function object created in the static constructor to the operations that implement
    /// it.
    /// </summary>
    private static IReadOnlyDictionary<IFunction, IEnumerable<Operation>> _functionToOperations;

    public static IEnumerable<Operation> GetFunctionOperations(IFunction function)
    {
        // A function object that was not created in the static constructor has no entry here, so
        // the call throws rather than returning an empty sequence.
        if (!_functionToOperations.TryGetValue(function, out var functionOperations))
        {
            throw new ArgumentException(function.Name + " is not predefined");
        }

        return functionOperations;
    }

    static PredefinedFunctionsManager()
    {
        // Each entry pairs a function with its operation sequence, and one-step functions wrap a
        // single Operation with ToEnumerable. real_to_bool runs FloatToUlong and then ToBit, which
        // are the same two steps as real_to_udint followed by udint_to_bool.
        var pairs = new List<(IFunction function, IEnumerable<Operation> operations)>
        {
            (new Function("bool_to_udint", Int, new Variable[] {new("arg", Bool, Public)}, Array.Empty<IInternalVariable>(),
                true), new Operation(OpCode.ToBit, 0, 0).ToEnumerable()),
            (new Function("bool_to_real", Real, new Variable[] {new("arg", Bool, Public)}, Array.Empty<IInternalVariable>(),
                true), new Operation(OpCode.UlongToFloat, 0, 0).ToEnumerable()),
            (new Function("udint_to_bool", Bool, new Variable[] {new("arg", Int, Public)}, Array.Empty<IInternalVariable>(),
                true), new Operation(OpCode.ToBit, 0, 0).ToEnumerable()),
            (new Function("udint_to_real", Real, new Variable[] {new("arg", Int, Public)}, Array.Empty<IInternalVariable>(),
                true), new Operation(OpCode.UlongToFloat, 0, 0).ToEnumerable()),
            (new Function("real_to_bool", Bool, new Variable[] {new("arg", Real, Public)}, Array.Empty<IInternalVariable>(),
                true), new Operation[]
            {
                new(OpCode.FloatToUlong, 0, 0),
                new(OpCode.ToBit, 0, 0)
            }),
            (new Function("real_to_udint", Int, new Variable[] {new("arg", Real, Public)}, Array.Empty<IInternalVariable>(),
                true), new Operation(OpCode.FloatToUlong, 0, 0).ToEnumerable()),
            (new Function("abs", Real, new Variable[] {new("arg", Real, Public)}, Array.Empty<IInternalVariable>(),
                true), new Operation(OpCode.FAbs, 0, 0).ToEnumerable()),
            (new Function("pow", Real, new Variable[] {new("base", Real, Public), new("exponent", Real, Public)},
                Array.Empty<IInternalVariable>(), true), new Operation(OpCode.FPow, -1, 0).ToEnumerable()),
            (new Function("shl", Int, new Variable[] {new("arg", Int, Public), new("arg", Int, Public)},
                Array.Empty<IInternalVariable>(), true), new Operation(OpCode.LShift, -1, 0).ToEnumerable()),
            (new Function("shr", Int, new Variable[] {new("arg", Int, Public), new("arg", Int, Public)},
                Array.Empty<IInternalVariable>(), true), new Operation(OpCode.RShift, -1, 0).ToEnumerable()),
            (new Function("dc32", Int, new Variable[] {new("arg", Int, Public)}, Array.Empty<IInternalVariable>(), true),
                new Operation(OpCode.Decode32, 0, 0).ToEnumerable()),
            (new Function("cd32", Int, new Variable[] {new("arg", Int, Public)}, Array.Empty<IInternalVariable>(), true),
                new Operation(OpCode.Code32, 0, 0).ToEnumerable()),
        };

        // ToDictionary throws on a repeated name, so an entry that reuses a name makes the type
        // initializer fail, and every later use of this class then throws.
        PredefinedFunctions = pairs.ToDictionary(pair => pair.function.Name, pair => pair.function);
        _functionToOperations = pairs.ToDictionary(pair => pair.function, pair => pair.operations);
    }
}
