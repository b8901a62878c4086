using ElreVio.STLanguage.Backend.Operations;

namespace ElreVio.STLanguage.Backend;

/// <summary>
/// The p-code of one compiled function with the stack it needs, calls included.
/// </summary>
public class PCodeNetwork
{
    internal PCodeNetwork(int number, IReadOnlyList<Operation> operations, int maxStackSize, string sourceFile)
    {
        Number = number;
        Operations = operations;
        MaxStackSize = maxStackSize;
        SourceFile = sourceFile;
    }

    public int Number { get; }

    internal IReadOnlyList<Operation> Operations { get; }

    public int MaxStackSize { get; }

    public string SourceFile { get; }

    /// <summary>
    /// The bytes of the network as the device loads them.
    /// </summary>
    public byte[] Code => Operations.SelectMany(op => op.Emit()).ToArray();
}

/// <summary>
/// A network as the compiler leaves it, before the stack of its calls is added.
/// </summary>
internal class CompiledNetwork(int number, IReadOnlyList<Operation> operations, int maxStackSize, string sourceFile)
{
    public int Number { get; } = number;
    public IReadOnlyList<Operation> Operations { get; } = operations;
    public int MaxStackSize { get; } = maxStackSize;
    public string SourceFile { get; } = sourceFile;
}

/// <summary>
/// Which networks each network calls.
/// </summary>
internal class CallsDependencyService
{
    private readonly Dictionary<int, HashSet<int>> _calls = new();

    public void AddFunctionCallInfo(ushort callerNetwork, int calleeNetwork)
    {
        if (!_calls.TryGetValue(callerNetwork, out var callees))
            _calls[callerNetwork] = callees = new HashSet<int>();
        callees.Add(calleeNetwork);
    }

    public IEnumerable<int> GetFunctionCallsFromNetwork(int network) =>
        _calls.TryGetValue(network, out var callees) ? callees : Enumerable.Empty<int>();
}
