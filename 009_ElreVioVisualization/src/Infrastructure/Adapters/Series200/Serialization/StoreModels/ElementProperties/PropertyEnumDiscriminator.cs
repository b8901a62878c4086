/*
 * Numbers the enum property kinds explicitly, with None as the zero default.
 */
namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties
{
    public enum PropertyEnumDiscriminator
    {
        None = 0,
        BindingVariableType = 1,
        Boolean = 2
    }
}
