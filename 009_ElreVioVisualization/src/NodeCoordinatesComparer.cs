using System.Collections.Generic;
using Nevron.Diagram;

namespace ElreVio.Visualization
{
    /// <summary>Orders shapes top to bottom, then left to right.</summary>
    internal sealed class NodeCoordinatesComparer : IComparer<NModel>
    {
        public static readonly NodeCoordinatesComparer Instance = new NodeCoordinatesComparer();

        public int Compare(NModel x, NModel y)
        {
            // Y decides first, X only on equal Y: (50, 10) sorts before (0, 20). Null shapes
            // throw.
            var result = x.Bounds.Y.CompareTo(y.Bounds.Y);
            return result != 0 ? result : x.Bounds.X.CompareTo(y.Bounds.X);
        }
    }
}
