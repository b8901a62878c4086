/*
 * Immutable record of a PropertyListString: the base element snapshot, the value as a
 * PropertyValueObject<ushort>, and the string list split into two parallel arrays.
 */
namespace ElreVio.Visualization.Elements.ElementProperties;

public sealed class PropertyListStringSnapshot : BaseElementPropertySnapshot
{
    public ElementPropertySnapshot ElementPropertySnapshot { get; }


    public PropertyValueObject<ushort> PropertyValue { get; }

    public ushort[] StringListKeys { get; }
    
    public string[] StringlistValues { get; }

    public PropertyListStringSnapshot(
        ElementPropertySnapshot elementPropertySnapshot,
        PropertyValueObject<ushort> value,
        IEnumerable<ushort> stringListKeys,
        IEnumerable<string> stringlistValues)
    {
        PropertyValue = value;
        ElementPropertySnapshot = elementPropertySnapshot;
        // Both sequences are materialized here, so later changes to the source dictionary do not
        // reach the snapshot. Index i in both arrays is one entry.
        StringListKeys = stringListKeys.ToArray();
        StringlistValues = stringlistValues.ToArray();
    }
} 
