// Stand-in for Nevron's group of shapes: its bounds are its shapes', and moving it moves them.
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NGroup : NShape
    {
        public NGroup()
        {
            Shapes = new NShapeCollection();
            Shapes.Attach(this, null);
        }

        public NShapeCollection Shapes { get; private set; }

        protected internal override IEnumerable<NDiagramElementCollection> ChildCollections => new NDiagramElementCollection[] { Shapes }.Concat(base.ChildCollections);

        public override NRectangleF Bounds
        {
            get
            {
                var shapes = Shapes.OfType<NModel>().ToList();
                return shapes.Count == 0 ? _bounds : shapes.Select(s => s.Bounds).Aggregate(NRectangleF.Union);
            }
            set => base.Bounds = value;
        }

        protected override void OffsetContent(float dx, float dy)
        {
            foreach (var shape in Shapes.OfType<NModel>())
            {
                shape.Translate(dx, dy);
            }
        }

        protected override void CloneChildren(NDiagramElement source)
        {
            base.CloneChildren(source);
            Shapes = (NShapeCollection)Shapes.Clone();
            Shapes.Attach(this, null);
        }
    }
}
