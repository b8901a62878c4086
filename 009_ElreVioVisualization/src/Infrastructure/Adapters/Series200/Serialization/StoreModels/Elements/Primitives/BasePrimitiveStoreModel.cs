/*
 * Abstract base of primitive store models; each subclass supplies its Discriminator code.
 */
namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives;

public abstract class BasePrimitiveStoreModel : IDiscriminator
{
    public abstract int Discriminator { get; }
}
