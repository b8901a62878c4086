/*
 * Gives each of seven element property kinds a fixed explicit number; None = 0 is the default for
 * unset fields.
 */
namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties
{
    public enum ElementPropertyDiscriminator
    {
        None = 0,
        PropertyValue = 1,
        PropertyListString = 2,
        PropertyVariable = 3,
        PropertyConstant = 4,
        PropertyEnum = 5,
        PropertyDateTime = 6,
        PropertyDecimalPlaces = 7
    }
}
