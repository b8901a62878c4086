// Stand-in for the IDE SDK's compiled visual object: its kind, properties and child objects.
using System.Collections.Generic;
using System.Linq;

namespace Owen.ProgrammableRelay.VisualStructures
{
    public abstract class VisualObject
    {
        protected VisualObject(IEnumerable<VisualBaseProperty> properties, IEnumerable<VisualObject> children = null)
        {
            Properties = (properties ?? Enumerable.Empty<VisualBaseProperty>()).ToList();
            Children = (children ?? Enumerable.Empty<VisualObject>()).ToList();
        }

        public IList<VisualBaseProperty> Properties { get; }

        public IList<VisualObject> Children { get; }

        public override string ToString() =>
            GetType().Name + "(" + string.Join(", ", Properties) + ")" + (Children.Count > 0 ? "[" + string.Join(", ", Children) + "]" : string.Empty);
    }
}
