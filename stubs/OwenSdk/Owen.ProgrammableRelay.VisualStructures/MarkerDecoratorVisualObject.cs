// Stand-in for the IDE SDK's compiled marker decorator: objects shown with an editing marker.
using System.Collections.Generic;
using System.Linq;

namespace Owen.ProgrammableRelay.VisualStructures
{
    public class MarkerDecoratorVisualObject : VisualObject
    {
        public MarkerDecoratorVisualObject(uint marker, IEnumerable<VisualBaseProperty> children) : base(null, children)
        {
            Marker = marker;
        }

        public MarkerDecoratorVisualObject(uint marker, VisualBaseProperty before, VisualBaseProperty inside, VisualBaseProperty after)
            : this(marker, new[] { before, inside, after }.Where(child => child != null))
        {
        }

        public uint Marker { get; }
    }
}
