// Stand-in for Nevron's model: an element with bounds that it can be moved by, visibility and protection.
// A change of bounds inside a document is first told to the document's event sink.
using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public abstract class NModel : NStyleableElement, INBoundable
    {
        protected NRectangleF _bounds;

        public virtual NRectangleF Bounds
        {
            get => _bounds;
            set
            {
                if (value == _bounds)
                {
                    return;
                }
                if (Drawing != null && !Drawing.EventSinkService.OnNodeBoundsChanging(this, ref value))
                {
                    return;
                }
                var old = _bounds;
                OffsetContent(value.X - old.X, value.Y - old.Y);
                _bounds = value;
            }
        }

        public NPointF Location
        {
            get => Bounds.Location;
            set => Translate(value.X - Bounds.X, value.Y - Bounds.Y);
        }

        public NPointF Center => Bounds.Center;

        public float Width => Bounds.Width;

        public float Height => Bounds.Height;

        public bool Visible { get; set; } = true;

        public NAbilities Protection { get; set; } = new NAbilities(AbilitiesMask.None);

        public NInteractionStyle InteractionStyle { get; set; } = new NInteractionStyle(InteractionStyleMask.All);

        public RouteObstacleType RouteObstacleType { get; set; }

        public void Translate(float dx, float dy)
        {
            var bounds = Bounds;
            bounds.Translate(dx, dy);
            Bounds = bounds;
        }

        /// <summary>Moves what the model is made of (its primitives, points, shapes) with its bounds.</summary>
        protected virtual void OffsetContent(float dx, float dy)
        {
        }

        /// <summary>Sets the bounds from the content; a model of no content keeps its bounds.</summary>
        public virtual void UpdateModelBounds()
        {
        }

        public virtual bool HitTest(NPointF point) => Visible && Bounds.Contains(point);
    }
}
