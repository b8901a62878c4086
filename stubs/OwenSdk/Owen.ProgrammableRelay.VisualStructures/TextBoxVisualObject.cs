// Stand-in for the IDE SDK's compiled number editor.
using System.Collections.Generic;

namespace Owen.ProgrammableRelay.VisualStructures
{
    public class TextBoxVisualObject : VisualObject
    {
        public TextBoxVisualObject(int id, IEnumerable<VisualBaseProperty> properties) : base(properties)
        {
        }
    }
}
