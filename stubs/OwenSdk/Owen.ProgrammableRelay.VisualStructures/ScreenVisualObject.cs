// Stand-in for the IDE SDK's compiled screen: its transitions and elements.
using System.Collections.Generic;
using System.Linq;

namespace Owen.ProgrammableRelay.VisualStructures
{
    public class ScreenVisualObject : VisualObject
    {
        public ScreenVisualObject(IEnumerable<TransitionVisualObject> transitions, IEnumerable<VisualBaseProperty> elements, VisualBaseProperty property)
            : base(new[] { property }, transitions.Cast<VisualBaseProperty>().Concat(elements))
        {
            Transitions = transitions.ToList();
        }

        public IList<TransitionVisualObject> Transitions { get; }
    }
}
