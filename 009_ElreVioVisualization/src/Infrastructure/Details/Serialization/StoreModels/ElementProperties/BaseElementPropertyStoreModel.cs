/*
 * Abstract base for element property store models, where each subclass returns a fixed
 * Discriminator: 2 for list-string, 3 for variable and 4 for constant.
 */
using ElreVio.Visualization.Elements;
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties
{
    public abstract class BaseElementPropertyStoreModel : IDiscriminator
    {
        public abstract int Discriminator
        {
            get;
        }
    }
}
