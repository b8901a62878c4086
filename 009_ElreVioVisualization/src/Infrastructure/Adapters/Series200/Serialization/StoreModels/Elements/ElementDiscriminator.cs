/*
 * Assigns fixed numbers to seven element kinds; None = 0 is the value an unset field of this type
 * holds.
 */
namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements
{
    public enum ElementDiscriminator
    {
        None = 0,
        ElementBooleanInput = 1,
        ElementButton = 2,
        ElementClock = 3,
        ElementComboBox = 4,
        ElementDynamicText = 5,
        ElementIntFloat = 6,
        ElementLabel = 7
    }
}
