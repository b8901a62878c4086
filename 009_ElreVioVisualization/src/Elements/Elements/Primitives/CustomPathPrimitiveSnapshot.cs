/*
 * Captures a custom path as two arrays, point coordinates and per-point type bytes, each built
 * once from its sequence at construction and exposed through get-only properties.
 */
using Nevron.GraphicsCore;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.Visualization.Elements.Elements.Primitives
{
    public sealed class CustomPathPrimitiveSnapshot : BasePrimitiveSnapshot
    {
        public NPointF[] Points { get; }
        public byte[] PointTypes { get; }

        public CustomPathPrimitiveSnapshot(IEnumerable<NPointF> points, IEnumerable<byte> pointTypes)
        {
            Points = points.ToArray();
            PointTypes = pointTypes.ToArray();
        }
    }
}
