using ElreVio.STLanguage.Backend;
using ElreVio.STLanguage.SourceModel;

namespace ElreVio.STLanguage;

/// <summary>
/// The networks of a compiled program, or the errors that stopped the compilation.
/// </summary>
public class CompilationResult(IEnumerable<PCodeNetwork> networks, IEnumerable<ProgramError> errors)
{
    public IEnumerable<PCodeNetwork> Networks { get; } = networks;
    public IEnumerable<ProgramError> Errors { get; } = errors;
}

public class CompilationException(string message) : System.Exception(message);
