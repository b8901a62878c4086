/*
 * Immutable record of a decimal-places property: the base element snapshot, the raw value and the
 * auto flag as computed by IsAuto when the snapshot was taken.
 */
namespace ElreVio.Visualization.Elements.ElementProperties;

public sealed class PropertyDecimalPlacesSnapshot : BaseElementPropertySnapshot
{
    public ElementPropertySnapshot ElementPropertySnapshot { get; }

    public object Value { get; }

    public bool Auto { get; }


    public PropertyDecimalPlacesSnapshot(
        ElementPropertySnapshot elementPropertySnapshot,
        object value, 
        bool auto
        )
    {
        Value = value;
        Auto = auto;
        ElementPropertySnapshot = elementPropertySnapshot;

    }
}
