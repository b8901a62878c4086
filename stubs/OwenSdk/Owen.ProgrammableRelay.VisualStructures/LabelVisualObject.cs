// Stand-in for the IDE SDK's compiled label.
using System.Collections.Generic;

namespace Owen.ProgrammableRelay.VisualStructures
{
    public class LabelVisualObject : VisualObject
    {
        public LabelVisualObject(params VisualBaseProperty[] properties) : base(properties)
        {
        }

        public LabelVisualObject(IEnumerable<VisualBaseProperty> properties) : base(properties)
        {
        }
    }
}
