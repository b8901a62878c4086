namespace ElreVio.STLanguage.SyntaxTree.Statements;

/// <summary>
/// Signature of a user or built-in function.
/// </summary>
public class Function(string name, StType type, IList<IVariable> arguments, IList<IInternalVariable> locals, bool isPredefined) : IFunction
{
    public string Name { get; } = name;
    public StType Type { get; } = type;
    public IList<IVariable> Arguments { get; } = arguments;
    public IList<IInternalVariable> Locals { get; } = locals;
    /// <summary>
    /// Tells built-in functions from user ones; set once, by whoever creates the signature.
    /// </summary>
    public bool IsPredefined { get; } = isPredefined;
}
