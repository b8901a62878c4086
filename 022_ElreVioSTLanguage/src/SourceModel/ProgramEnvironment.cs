/*
 * Models a chain of nested scopes that resolve variable and function names. Each scope holds its
 * own variables, a fixed function table, a thread-safe set of functions added through
 * AddFunctionToScope, and a link to its parent. Lookups try the current scope first and then walk
 * up through the parents. The shared Global scope is the root, with no variables and the
 * predefined functions, while scopes made from a parent alone start empty.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Linq;

namespace ElreVio.STLanguage.SourceModel;

public class ProgramEnvironment
{
    private readonly Dictionary<string, IVariable> _variables;
    private readonly IReadOnlyDictionary<string, IFunction> _predefinedFunctions;

    private readonly ConcurrentDictionary<string, IFunction> _localScopeFunctions = new();

    public static ProgramEnvironment Global { get; } = CreateGlobalEnvoirment();

    private static ProgramEnvironment CreateGlobalEnvoirment()
    {
        return new ProgramEnvironment(new Dictionary<string, IVariable>(),
            PredefinedFunctionsManager.PredefinedFunctions, null);
    }

    public ProgramEnvironment(Dictionary<string, IVariable> variables, IReadOnlyDictionary<string, IFunction> functions,
        ProgramEnvironment parent, string sourceFile = "")
    {
        _variables = variables;
        _predefinedFunctions = functions;
        Parent = parent;
        SourceFile = sourceFile;
    }

    public ProgramEnvironment(ProgramEnvironment parent)
    {
        _variables = new Dictionary<string, IVariable>();
        _predefinedFunctions = new Dictionary<string, IFunction>();
        Parent = parent;
        SourceFile = "";
    }

    public IVariable GetVariable(string name)
    {
        string key = name.ToLower();
        // Only the query is lower-cased, so a variable is found only if its dictionary key is
        // already lower case. A miss at the root returns null.
        return _variables.TryGetValue(key, out var variable) ? variable : Parent?.GetVariable(key);
    }

    public IEnumerable<IVariable> VariablesInScope
    {
        get
        {
            var result = _variables.Values.AsEnumerable();

            if (Parent != null)
            {
                result = result.Concat(Parent.VariablesInScope);
            }

            return result;
        }
    }

    public IEnumerable<IFunction> FunctionsInScope
    {
        get
        {
            // Local functions are listed before the fixed table, the reverse of the order
            // GetFunction uses. Names from outer scopes may repeat names already listed.
            var result = _localScopeFunctions.Values.Concat(_predefinedFunctions.Values);

            if (Parent != null)
            {
                result = result.Concat(Parent.FunctionsInScope);
            }

            return result;
        }
    }

    public IFunction GetFunction(string name)
    {
        var nameLower = name.ToLower();
        // Within one scope the fixed table wins over a local function of the same name. The parent
        // is asked only when neither table holds the name.
        if (!(_predefinedFunctions.TryGetValue(nameLower, out var function)
              || _localScopeFunctions.TryGetValue(nameLower, out function)))
        {
            function = Parent?.GetFunction(nameLower);
        }

        return function;
    }

    public void AddFunctionToScope(IFunction function)
    {
        string name = function.Name.ToLower();
        // Indexer assignment replaces any function already added under the same lower-cased name.
        _localScopeFunctions[name] = function;
    }

    public void RemoveFunctionFromScope(string name)
    {
        // Removing a name that was never added does nothing.
        _localScopeFunctions.TryRemove(name.ToLower(), out _);
    }

    public ProgramEnvironment Parent { get; }
    public string SourceFile { get; }
}
