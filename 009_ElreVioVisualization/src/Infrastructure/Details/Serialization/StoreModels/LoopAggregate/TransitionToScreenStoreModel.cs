/*
 * Store model for one transition from a screen. It holds the transition's unique id, event type
 * and direction as integers, connector, destination screen id and condition. TransitionTranslator
 * converts the condition to a BaseTransitionConditionStoreModel subtype and back, so the
 * condition's concrete type is kept through that subtype.
 */
using System;
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.LoopAggregate;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate
{
    public class TransitionToScreenStoreModel
    {
        public Guid UniqueId
        {
            get;
            init;
        }

        /// <summary>
        /// Underlying integer of the TypeEvents enum.
        /// </summary>
        public int EventType
        {
            get;
            init;
        }

        public ConnectorStoreModel Connector
        {
            get;
            init;
        }

        /// <summary>
        /// Underlying integer of the TransitionDirection enum.
        /// </summary>
        public int Direction
        {
            get;
            init;
        }

        public Guid DestinationScreen
        {
            get;
            init;
        }

        /// <summary>
        /// Declared as the abstract base, so the concrete subtype is decided by
        /// TransitionTranslator and the Discriminator.
        /// </summary>
        public BaseTransitionConditionStoreModel Condition
        {
            get;
            init;
        }

        internal static TransitionToScreenStoreModel From(TransitionToScreenSnapshot snapshot)
            => new()
            {
                UniqueId = snapshot.UniqueId,
                EventType = (int) snapshot.EventType,
                Connector = ConnectorStoreModel.From(snapshot.ConnectorSnapshot),
                Direction = (int) snapshot.Direction,
                DestinationScreen = snapshot.DestinationScreen,
                Condition = TransitionTranslator.To(snapshot.ConditionValue)
            };

        /// <summary>
        /// Enum.ToObject accepts any integer, so unknown EventType or Direction values become
        /// unnamed enum values instead of errors.
        /// </summary>
        public TransitionToScreenSnapshot CreateTransitionSnapshot()
            => new(UniqueId, (TypeEvents) Enum.ToObject(typeof(TypeEvents), EventType),
                   Connector.CreateSnapshot(), (TransitionDirection) Enum.ToObject(typeof(TransitionDirection), Direction),
                   DestinationScreen, TransitionTranslator.From(Condition));
    }
}
