// Stand-in for the IDE SDK's compiled visual object (itself a property of the object holding it): its kind,
// properties and child objects.
using System.Collections.Generic;
using System.Linq;

namespace Owen.ProgrammableRelay.VisualStructures
{
    public abstract class VisualObject : VisualBaseProperty
    {
        protected VisualObject(IEnumerable<VisualBaseProperty> properties, IEnumerable<VisualBaseProperty> children = null) : base(0)
        {
            Properties = (properties ?? Enumerable.Empty<VisualBaseProperty>()).ToList();
            Children = (children ?? Enumerable.Empty<VisualBaseProperty>()).ToList();
        }

        public IList<VisualBaseProperty> Properties { get; }

        public IList<VisualBaseProperty> Children { get; }

        public override string ToString() =>
            GetType().Name + "(" + string.Join(", ", Properties) + ")" + (Children.Count > 0 ? "[" + string.Join(", ", Children) + "]" : string.Empty);
    }
}
