/*
 * Immutable record of a PropertyVariable: the base element snapshot plus a flag-and-id pair, where
 * only a non-empty id is used on restore.
 */
namespace ElreVio.Visualization.Elements.ElementProperties;
public sealed class PropertyVariableSnapshot : BaseElementPropertySnapshot
{
    public ElementPropertySnapshot ElementPropertySnapshot { get; }

    public PropertyValueObject<bool> PropertyValue { get; }

    public PropertyVariableSnapshot(ElementPropertySnapshot elementPropertySnapshot, PropertyValueObject<bool> propertyValue)
    {
        ElementPropertySnapshot = elementPropertySnapshot;
        PropertyValue = propertyValue;
    }
}
