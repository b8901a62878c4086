/*
 * Assigns each function a network number starting at 1, in the order the names are given, and
 * matches names case-insensitively by lowercasing them both when stored and when looked up.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.Backend.Environments;

internal class CompilationEnvironment
{
    private readonly Dictionary<string, int> _functionsToNetworkNumbers = new();

    public CompilationEnvironment(IEnumerable<string> functionNames)
    {
        // Names [Main, Foo] give main→1 and foo→2.
        _functionsToNetworkNumbers = functionNames.Select((f, index) => (index: index + 1, name: f.ToLower()))
            .ToDictionary(pair => pair.name, pair => pair.index);
    }

    public int GetFunctionNetwork(string functionName)
    {
        if (!_functionsToNetworkNumbers.TryGetValue(functionName.ToLower(), out var number))
            throw new CompilationException("TODO");
        return number;
    }
}
