/*
 * Store model for a button-event transition condition with discriminator 1, copying a
 * ButtonEvent's Id and Name in both directions.
 */
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate
{
    public class ButtonEventConditionStoreModel : BaseTransitionConditionStoreModel
    {
        public int Id
        {
            get;
            init;
        }

        public string Name
        {
            get;
            init;
        }

        public override int Discriminator
            => 1;

        internal static ButtonEventConditionStoreModel From(ButtonEvent ev)
            => new()
            {
                Id = ev.Id,
                Name = ev.Name
            };

        /// <summary>
        /// Creates a new ButtonEvent from the stored Id and Name instead of looking up an existing
        /// one.
        /// </summary>
        public ButtonEvent CreateButtonEvent()
            => new()
            {
                Id = Id,
                Name = Name
            };
    }
}
