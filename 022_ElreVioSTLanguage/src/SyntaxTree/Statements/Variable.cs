namespace ElreVio.STLanguage.SyntaxTree.Statements;

/// <summary>
/// A declared variable: an input of a function (Public) or a program variable.
/// </summary>
public class Variable(string name, StType type, VariableScope scope) : IVariable
{
    public string Name { get; } = name;
    public StType Type { get; } = type;
    public VariableScope Scope { get; } = scope;
}

/// <summary>
/// A variable of a function's VAR block with its initial value.
/// </summary>
public class LocalVariable(string name, StType type, IExpression defaultValue) : IInternalVariable
{
    public string Name { get; } = name;
    public StType Type { get; } = type;
    public VariableScope Scope => VariableScope.Local;
    public IExpression DefaultValue { get; } = defaultValue;
}

/// <summary>
/// The function's own name used as a variable: assigning to it sets the result.
/// </summary>
public class FunctionReturnVariable(IFunction function) : IVariable
{
    public string Name => function.Name;
    public StType Type => function.Type;
    public VariableScope Scope => VariableScope.Local;
}
