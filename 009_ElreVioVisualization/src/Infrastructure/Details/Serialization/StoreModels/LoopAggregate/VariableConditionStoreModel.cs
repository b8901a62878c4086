/*
 * Store model for a variable transition condition with discriminator 2.
 */
using System;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate
{
    public class VariableConditionStoreModel : BaseTransitionConditionStoreModel
    {
        public Guid VariableUId
        {
            get;
            init;
        }

        public override int Discriminator
            => 2;

        /// <summary>
        /// Keeps only the descriptor's UniqueId, so no other descriptor data is stored.
        /// </summary>
        internal static VariableConditionStoreModel From(IVariableDescriptor variableDescriptor)
            => new()
            {
                VariableUId = variableDescriptor.UniqueId
            };
    }
}
