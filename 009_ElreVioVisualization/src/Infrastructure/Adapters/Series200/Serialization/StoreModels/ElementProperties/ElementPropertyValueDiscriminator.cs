/*
 * Numbers element property value kinds explicitly; None = 0 is the default of an unset field.
 */
namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties
{
    public enum ElementPropertyValueDiscriminator
    {
        None = 0,
        BindingVariable = 1,
        SimplyData = 2
    }
}
