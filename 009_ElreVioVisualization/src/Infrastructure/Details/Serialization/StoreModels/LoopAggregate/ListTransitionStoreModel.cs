/*
 * Holds the ordered transitions of one screen shape as an array of TransitionToScreenStoreModel.
 */
using System.Linq;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate
{
    public class ListTransitionStoreModel
    {
        public TransitionToScreenStoreModel[] Transitions
        {
            get;
            init;
        }

        /// <summary>
        /// Keeps the snapshot's transition order in the array.
        /// </summary>
        internal static ListTransitionStoreModel From(ListTransitionsSnapshot snapshot)
            => new()
            {
                Transitions = snapshot.TransitionSnapshots.Select(TransitionToScreenStoreModel.From).ToArray()
            };

        /// <summary>
        /// Passes a lazy Select to the snapshot. A null Transitions array throws
        /// ArgumentNullException right here.
        /// </summary>
        public ListTransitionsSnapshot CreateListTransitionsSnapshot()
            => new(Transitions.Select(item => item.CreateTransitionSnapshot()));
    }
}
