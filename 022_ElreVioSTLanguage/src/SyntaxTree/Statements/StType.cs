namespace ElreVio.STLanguage.SyntaxTree.Statements;

/// <summary>
/// Type of a value; the scalar types are single instances compared by reference.
/// </summary>
public class StType
{
    public static StType Undefined { get; } = new("UNDEFINED");
    public static StType AnyNumber { get; } = new("ANY_NUM");
    public static StType Int { get; } = new("UDINT");
    public static StType Real { get; } = new("REAL");
    public static StType Bool { get; } = new("BOOL");

    protected StType(string name)
    {
        Name = name;
    }

    public string Name { get; }

    /// <summary>
    /// The built-in type of that name, in any case; Undefined for any other name.
    /// </summary>
    public static StType TryGetDefaultTypes(string name) => name?.ToLower() switch
    {
        "udint" => Int,
        "real" => Real,
        "bool" => Bool,
        _ => Undefined
    };

    /// <summary>
    /// Whether a value of the other type may stand where this type is expected; AnyNumber goes
    /// with UDINT and REAL both ways, UDINT and REAL do not go together.
    /// </summary>
    public virtual bool AreEquivalent(StType other) =>
        other == this || IsBaseTypeOf(other) || (other != null && other.IsBaseTypeOf(this));

    public bool IsBaseTypeOf(StType other) => this == AnyNumber && (other == Int || other == Real);

    public override string ToString() => Name;
}
