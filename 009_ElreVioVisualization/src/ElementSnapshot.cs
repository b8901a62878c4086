/*
 * Holds an element's id, group name, title, desired size and primitive snapshots in read-only
 * properties. The constructor rejects the default Guid and copies the primitives into a new array,
 * so later changes to the source sequence do not reach it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.GraphicsCore;
using ElreVio.Visualization.Elements.Elements.Primitives;

namespace ElreVio.Visualization
{
    public sealed class ElementSnapshot
    {
        public Guid UniqueId { get; }

        public string GroupName { get; }

        public string Title { get; }

        public NSizeF DesireSize { get; }

        public BasePrimitiveSnapshot[] PrimitiveSnapshots { get; }

        public ElementSnapshot(Guid uniqueId, string groupName, string title , NSizeF desireSize,
            IEnumerable<BasePrimitiveSnapshot> primitiveSnapshots)
        {
            // The default Guid is reported as ArgumentNullException; a null primitiveSnapshots
            // sequence fails in ToArray.
            if (uniqueId == default(Guid))
                throw new ArgumentNullException(nameof(uniqueId));

            UniqueId = uniqueId;
            GroupName = groupName;
            Title = title;
            DesireSize = desireSize;
            PrimitiveSnapshots = primitiveSnapshots.ToArray();
        }
    }
}
