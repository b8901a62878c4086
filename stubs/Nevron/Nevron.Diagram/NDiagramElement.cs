// Stand-in for Nevron's diagram element: a node of a drawing's tree (identity, name, parent, the drawing
// it belongs to and its child collections), which clones itself with its children.
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.Dom;

namespace Nevron.Diagram
{
    [Serializable]
    public class NDiagramElement : INDiagramElement
    {
        [field: NonSerialized]
        public NDrawingDocument Drawing { get; set; }

        // Named as the library names its field of the unique id (009 writes it by reflection).
        private Guid l1l11lIIlI = Guid.NewGuid();

        public Guid UniqueId
        {
            get => l1l11lIIlI;
            set => l1l11lIIlI = value;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        [field: NonSerialized]
        public INNode ParentNode { get; internal set; }

        public NDocument Document => Drawing;

        /// <summary>The collections of child elements this element holds (primitives, labels, ports, shapes, layers).</summary>
        protected internal virtual IEnumerable<NDiagramElementCollection> ChildCollections => Enumerable.Empty<NDiagramElementCollection>();

        /// <summary>The direct children.</summary>
        public virtual NNodeList Children() => new NNodeList(ChildCollections);

        public NNodeList Children(Filters.NInstanceOfTypeFilter filter) => Children().Filter(filter);

        /// <summary>Sets the parent and the drawing of this element and of all below it.</summary>
        internal virtual void Attach(INNode parent, NDrawingDocument drawing)
        {
            ParentNode = parent;
            Drawing = drawing;
            foreach (var collection in ChildCollections)
            {
                collection.Attach(this, drawing);
            }
        }

        public virtual object Clone()
        {
            var clone = (NDiagramElement)MemberwiseClone();
            clone.ParentNode = null;
            clone.Drawing = null;
            clone.CloneChildren(this);
            return clone;
        }

        /// <summary>Gives the clone its own copies of the child collections.</summary>
        protected virtual void CloneChildren(NDiagramElement source)
        {
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
        }
    }
}
