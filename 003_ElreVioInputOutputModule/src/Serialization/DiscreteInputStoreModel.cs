/*
 * Store form of a discrete input's settings: filter, comment, parameter index and the IsFilter
 * flag, copied unchanged from a snapshot by From.
 */
using ElreVio.InputOutputModule.Models;

namespace ElreVio.InputOutputModule.Serialization
{
    public class DiscreteInputStoreModel
    {
        public int Filter { get; init; }
        public string Comment { get; init; }
        public int ParameterIndex { get; init; }
        /// <summary>
        /// This is the flag DiscreteInputPresenter exposes as FilterVisibled.
        /// </summary>
        public bool IsFilter { get; init; }

        internal static DiscreteInputStoreModel From(DiscreteInputModelSnapshot snapshot)
        {
            return new DiscreteInputStoreModel
            {
                Filter = snapshot.Filter,
                Comment = snapshot.Comment,
                ParameterIndex = snapshot.ParameterIndex,
                IsFilter = snapshot.IsFilter
            };
        }
    }
}
