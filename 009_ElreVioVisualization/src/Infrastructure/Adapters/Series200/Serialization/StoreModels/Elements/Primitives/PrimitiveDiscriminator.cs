/*
 * Numbers drawing primitive kinds, text and custom path, with None as zero.
 */
namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives
{
    public enum PrimitiveDiscriminator
    {
        None = 0,
        TextPrimitive = 1,
        CustomPath = 2
    }
}
