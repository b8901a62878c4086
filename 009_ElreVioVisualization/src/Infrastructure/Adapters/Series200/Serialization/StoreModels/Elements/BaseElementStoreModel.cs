/*
 * Base for element store models; each subclass returns a fixed Discriminator number.
 */
namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public abstract class BaseElementStoreModel : IDiscriminator
{
    public abstract int Discriminator { get; }
}
