/*
 * Exposes an integer discriminator value for an implementing type.
 */
namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization
{
    public interface IDiscriminator
    {
        int Discriminator { get; }
    }
}
