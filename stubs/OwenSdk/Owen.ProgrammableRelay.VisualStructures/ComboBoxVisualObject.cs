// Stand-in for the IDE SDK's compiled list of texts chosen by an index.
using System.Collections.Generic;

namespace Owen.ProgrammableRelay.VisualStructures
{
    public class ComboBoxVisualObject : VisualObject
    {
        public ComboBoxVisualObject(IEnumerable<VisualBaseProperty> properties) : base(properties)
        {
        }
    }
}
