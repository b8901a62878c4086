using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.Backend;

internal static class StackCalculationService
{
    /// <summary>
    /// Данный метод расчитывает положения переменных в стеке для указанной функции.
    /// </summary>
    /// <param name="func">Функция для расчета положений переменных в стеке</param>
    /// <returns>Словарь с именами переменных в качестве ключей и смещением в стеке в качестве значений </returns>
    public static IReadOnlyDictionary<string, int> CalculateStackPositions(IFunction func)
    {
        // Variable names are lower-cased, so lookups must lower-case too.
        var result = new Dictionary<string, int>();

        var variables = func.Arguments.Concat(func.Locals).ToArray();
        // The last argument-or-local sits at offset 0; with none, this index is -1 and throws.
        var last = variables[variables.Length - 1].Name.ToLower();
        result[last] = 0;
        var prevStackDelta = 0;
        // Each earlier variable sits above the next one by that next variable's size; locals a,
        // b[0..2] give b=0, a=3.
        for (var i = variables.Length - 2; i >= 0; i--)
        {
            var stackDelta = ArgumentToStackSize(variables[i + 1].Type) + prevStackDelta;
            result[variables[i].Name.ToLower()] = stackDelta;
            prevStackDelta = stackDelta;
        }

        // The function's own result slot sits above all its variables, past the first one.
        result[func.Name.ToLower()] = ArgumentToStackSize(variables[0].Type) + prevStackDelta;

        return result;
    }

    public static int CalculateStackSizeForFunction(IFunction function) =>
        function.Arguments.Concat(function.Locals).Select(v => v.Type)
            .Append(function.Type).Select(ArgumentToStackSize).Sum();

    public static int CalculateArgumentStackSizeForFunction(IFunction function) =>
        function.Arguments.Select(v => v.Type)
            .Append(function.Type).Select(ArgumentToStackSize).Sum();

    public static int CalculateStackSizeForVariables(IEnumerable<IVariable> variables) =>
        variables.Select(v => v.Type).Select(ArgumentToStackSize).Sum();


    public static int ArgumentToStackSize(StType type) => type is ArrayType arrayType
        ? arrayType.Ranges.Select(r => r.End - r.Start).Sum() + 1
        : 1;

    /// <summary>
    /// Adds the deepest callee chain on top of this network's own size; recursive calls never end
    /// and overflow the call stack.
    /// </summary>
    public static int CalculateMaxStackSizeForCompiledNetwork(
        int network,
        IReadOnlyDictionary<int, int> networkToStackSize,
        CallsDependencyService dependencyService)
    {
        return networkToStackSize[network] + dependencyService.GetFunctionCallsFromNetwork(network)
            .Select(item => CalculateMaxStackSizeForCompiledNetwork(item, networkToStackSize, dependencyService))
            .DefaultIfEmpty().Max();
    }
}
