// Stand-in for Nevron's shape: a model with labels and ports (made on request) and the mouse events a view
// sends it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nevron.Diagram
{
    [Serializable]
    public class NShape : NModel
    {
        public NShape()
        {
            CreateShapeElements(ShapeElementsMask.Labels);
            Labels.AddChild(new NLabel());
        }

        public NLabelCollection Labels { get; private set; }

        public NPortCollection Ports { get; private set; }

        protected internal override IEnumerable<NDiagramElementCollection> ChildCollections =>
            new NDiagramElementCollection[] { Labels, Ports }.Where(collection => collection != null);

        public void CreateShapeElements(ShapeElementsMask mask)
        {
            if (mask == ShapeElementsMask.Labels && Labels == null)
            {
                Labels = new NLabelCollection();
                Labels.Attach(this, Drawing);
            }
            if (mask == ShapeElementsMask.Ports && Ports == null)
            {
                Ports = new NPortCollection();
                Ports.Attach(this, Drawing);
            }
        }

        public virtual void OnMouseDown(NMouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(NMouseEventArgs e)
        {
        }

        public virtual void OnMouseEnter(NViewEventArgs e)
        {
        }

        public virtual void OnMouseLeave(NViewEventArgs e)
        {
        }

        protected override void CloneChildren(NDiagramElement source)
        {
            base.CloneChildren(source);
            Labels = (NLabelCollection)Labels?.Clone();
            Labels?.Attach(this, null);
            Ports = (NPortCollection)Ports?.Clone();
            Ports?.Attach(this, null);
        }

        /// <summary>Raised when a mouse button is released over the shape (after OnMouseUp).</summary>
        [field: NonSerialized]
        public event Action<NMouseEventArgs> MouseUp;

        internal void RaiseMouseUp(NMouseEventArgs e)
        {
            OnMouseUp(e);
            MouseUp?.Invoke(e);
        }
    }
}
