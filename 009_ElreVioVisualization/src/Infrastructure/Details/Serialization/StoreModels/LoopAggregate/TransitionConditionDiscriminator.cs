/*
 * Numbers transition condition kinds, button event or variable, with None as zero.
 */
namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate
{
    public enum TransitionConditionDiscriminator
    {
        None = 0,
        ButtonEvent = 1,
        Variable = 2
    }
}
