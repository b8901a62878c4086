/*
 * Captures a connector's state as plain values: its identity, its name, its middle control point
 * offset, the unique ids of the two shapes it joins, its TransitionDirection and its points.
 */
using Nevron.GraphicsCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.Visualization.Elements.Transitions
{
    /// <summary>
    /// Снимок состояния ConnectorTo
    /// </summary>
    public sealed class ConnectorSnapshot
    {
        public Guid UniqueId { get; }

        public string Name { get; }

        public float MiddleControlPointOffset { get; }

        public Guid FromShapeUId { get; }
        public Guid ToShapeUId { get; }
        public TransitionDirection Direction { get; }

        public NPointF[] Points { get; }


        public ConnectorSnapshot(Guid uniqueId, string name, float middleControlPointOffset, Guid fromShapeUId, Guid toShapeUId, TransitionDirection direction, IEnumerable<NPointF> points)
        {
            UniqueId = uniqueId;
            Name = name;
            MiddleControlPointOffset = middleControlPointOffset;
            FromShapeUId = fromShapeUId;
            ToShapeUId = toShapeUId;
            Direction = direction;
            // Copies the points into a new array, so the snapshot does not follow later changes to
            // the source sequence; a null sequence throws.
            Points = points.ToArray();
        }
    }
}
