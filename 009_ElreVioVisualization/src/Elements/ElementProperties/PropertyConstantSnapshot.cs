/*
 * Immutable record of a constant property: the base element snapshot plus the raw value.
 */
namespace ElreVio.Visualization.Elements.ElementProperties;

public sealed class PropertyConstantSnapshot : BaseElementPropertySnapshot
{
    public ElementPropertySnapshot ElementPropertySnapshot { get; }

    /// <summary>
    /// PropertyConstantValue's snapshot constructor copies this back into _value unchanged.
    /// </summary>
    public object Value { get; }

    public PropertyConstantSnapshot(ElementPropertySnapshot elementPropertySnapshot,object value)
    {
        ElementPropertySnapshot = elementPropertySnapshot;
        Value = value;
    }
}
