// Stand-in for Nevron's shape made of primitives (texts, paths, rectangles) in the drawing's coordinates; its
// bounds are those of its primitives, and moving it moves them.
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NCompositeShape : NShape
    {
        public NCompositeShape()
        {
            Primitives = new NDiagramElementCollection();
            Primitives.Attach(this, null);
        }

        public NDiagramElementCollection Primitives { get; private set; }

        protected internal override IEnumerable<NDiagramElementCollection> ChildCollections => new[] { Primitives }.Concat(base.ChildCollections);

        /// <summary>Moves this shape's primitives into the other shape.</summary>
        public void Compose(NCompositeShape target)
        {
            foreach (var primitive in Primitives.ToList())
            {
                target.Primitives.AddChild(primitive);
            }
        }

        protected override void OffsetContent(float dx, float dy)
        {
            foreach (var primitive in Primitives.OfType<NModel>())
            {
                primitive.Translate(dx, dy);
            }
        }

        public override void UpdateModelBounds()
        {
            var primitives = Primitives.OfType<NModel>().ToList();
            if (primitives.Count > 0)
            {
                _bounds = primitives.Select(p => p.Bounds).Aggregate(NRectangleF.Union);
            }
        }

        protected override void CloneChildren(NDiagramElement source)
        {
            base.CloneChildren(source);
            Primitives = (NDiagramElementCollection)Primitives.Clone();
            Primitives.Attach(this, null);
        }
    }
}
