/*
 * Immutable record of a transition list: the given snapshots are copied into an array once, so
 * later changes to the source sequence don't reach it.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.Visualization
{
    public sealed class ListTransitionsSnapshot
    {
        public TransitionToScreenSnapshot[] TransitionSnapshots { get; }

        public ListTransitionsSnapshot(IEnumerable<TransitionToScreenSnapshot> transitionSnapshots)
        {
            TransitionSnapshots = transitionSnapshots.ToArray();
        }
    }
}
