// Stand-in for Nevron's primitive (a part of a composite shape), painted with its own style or its shape's.
using System;
using System.Drawing;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public abstract class NPrimitiveModel : NModel, IDisposable
    {
        /// <summary>A composite shape of this primitive alone.</summary>
        public NCompositeShape CreateShape()
        {
            var shape = new NCompositeShape();
            shape.Primitives.AddChild(this);
            shape.UpdateModelBounds();
            return shape;
        }

        public override void Paint(NPaintContext context)
        {
            if (!Visible)
            {
                return;
            }
            var fill = GetEffective(style => style.FillStyle);
            var stroke = GetEffective(style => style.StrokeStyle);
            PaintPrimitive(context.Graphics, fill, stroke);
        }

        protected abstract void PaintPrimitive(Graphics graphics, NFillStyle fill, NStrokeStyle stroke);

        public virtual void Dispose()
        {
        }
    }
}
