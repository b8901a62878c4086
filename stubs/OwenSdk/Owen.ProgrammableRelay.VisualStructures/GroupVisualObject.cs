// Stand-in for the IDE SDK's compiled group of visual objects at a place.
using System.Collections.Generic;

namespace Owen.ProgrammableRelay.VisualStructures
{
    public class GroupVisualObject : VisualObject
    {
        public GroupVisualObject(IEnumerable<VisualBaseProperty> properties) : base(properties)
        {
        }

        public GroupVisualObject(VisualBaseProperty x, VisualBaseProperty y, VisualBaseProperty child) : base(new[] { x, y }, new[] { child })
        {
        }
    }
}
