/*
 * Immutable record of a PropertyValue: the base element snapshot plus the integer value or
 * variable id.
 */
namespace ElreVio.Visualization.Elements.ElementProperties;

public sealed class PropertyValueSnapshot : BaseElementPropertySnapshot
{
    public ElementPropertySnapshot ElementPropertySnapshot { get; }

    public PropertyValueObject<int> PropertyValue { get; }

    public PropertyValueSnapshot(ElementPropertySnapshot propertySnapshot,PropertyValueObject<int> propertyValue)
    {
        ElementPropertySnapshot = propertySnapshot;
        PropertyValue = propertyValue;
    }
}
