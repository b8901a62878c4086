// Stand-in for Nevron's collection of child elements of a diagram element (a shape's primitives, labels,
// ports, a group's shapes, a document's layer): adding a child makes the collection its parent and gives it
// the collection's drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.Dom;
using Nevron.Filters;

namespace Nevron.Diagram
{
    [Serializable]
    public class NDiagramElementCollection : NDiagramElement, IEnumerable<NDiagramElement>
    {
        private List<NDiagramElement> _children = new List<NDiagramElement>();

        [field: NonSerialized]
        public event EventHandler<NChildNodeEventArgs> ChildInserted;

        [field: NonSerialized]
        public event EventHandler<NChildNodeEventArgs> ChildRemoved;

        public NNodeList Nodes => new NNodeList(_children);

        public int Count => _children.Count;

        public override NNodeList Children() => Nodes;

        public int ChildrenCount(NInstanceOfTypeFilter filter) => _children.Count(filter.Filter);

        public int IndexOf(INNode node) => _children.IndexOf(node as NDiagramElement);

        public bool CanInsertChild(INNode node) => node is NDiagramElement;

        public bool CanInsertChild(int index, INNode node) => node is NDiagramElement && index >= 0 && index <= _children.Count;

        public void AddChild(INNode node) => InsertChild(_children.Count, node);

        public void InsertChild(int index, INNode node)
        {
            var element = (NDiagramElement)node;
            (element.ParentNode as NDiagramElementCollection)?.RemoveChild(element);
            _children.Insert(index, element);
            element.Attach(this, Drawing);
            ChildInserted?.Invoke(this, new NChildNodeEventArgs(element));
        }

        public void RemoveChild(INNode node)
        {
            var element = (NDiagramElement)node;
            if (_children.Remove(element))
            {
                element.Attach(null, null);
                ChildRemoved?.Invoke(this, new NChildNodeEventArgs(element));
            }
        }

        public void RemoveAllChildren()
        {
            foreach (var child in _children.ToList())
            {
                RemoveChild(child);
            }
        }

        public INDiagramElement GetChildByName(string name) => _children.FirstOrDefault(child => child.Name == name);

        internal override void Attach(INNode parent, NDrawingDocument drawing)
        {
            base.Attach(parent, drawing);
            foreach (var child in _children)
            {
                child.Attach(this, drawing);
            }
        }

        protected override void CloneChildren(NDiagramElement source)
        {
            var children = _children;
            _children = new List<NDiagramElement>();
            foreach (var child in children)
            {
                AddChild((NDiagramElement)child.Clone());
            }
        }

        public IEnumerator<NDiagramElement> GetEnumerator() => _children.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
