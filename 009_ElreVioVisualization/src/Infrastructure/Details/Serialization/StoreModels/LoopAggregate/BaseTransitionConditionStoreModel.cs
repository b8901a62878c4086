/*
 * Abstract base for transition condition store models. Button events return discriminator 1 and
 * variable conditions return 2, numbered separately from the property store models.
 */
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate
{
    public abstract class BaseTransitionConditionStoreModel : IDiscriminator
    {
        public abstract int Discriminator
        {
            get;
        }
    }
}
