/*
 * Immutable record of an enum constant property: the base element snapshot, the raw integer-like
 * value, and TypeName, the simple name of the enum type.
 */
namespace ElreVio.Visualization.Elements.ElementProperties;

public sealed class PropertyEnumSnapshot : BaseElementPropertySnapshot
{
    public ElementPropertySnapshot ElementPropertySnapshot { get; }

    public object Value { get; }

    public string TypeName { get; }

    public PropertyEnumSnapshot(
        ElementPropertySnapshot elementPropertySnapshot,
        object value,
        string typeName
        )
    {
        ElementPropertySnapshot = elementPropertySnapshot;
        Value = value;
        TypeName = typeName;
    }
}
