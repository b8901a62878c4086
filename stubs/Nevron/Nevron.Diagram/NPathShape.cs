// Stand-in for Nevron's shape of one path of points.
using System;
using System.Drawing;
using System.Linq;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NPathShape : NShape
    {
        private NPointF[] _points = new NPointF[0];

        public virtual NPointF[] Points
        {
            get => _points;
            set => _points = value ?? new NPointF[0];
        }

        public NPointF ModelStartPoint => Points.Length > 0 ? Points[0] : NPointF.Empty;

        public NPointF ModelEndPoint => Points.Length > 0 ? Points[Points.Length - 1] : NPointF.Empty;

        public NPointF StartPoint => ModelStartPoint;

        public override NRectangleF Bounds
        {
            get
            {
                var points = Points;
                if (points.Length == 0)
                {
                    return _bounds;
                }
                var minX = points.Min(p => p.X);
                var minY = points.Min(p => p.Y);
                return new NRectangleF(minX, minY, points.Max(p => p.X) - minX, points.Max(p => p.Y) - minY);
            }
            set => base.Bounds = value;
        }

        protected override void OffsetContent(float dx, float dy)
        {
            _points = _points.Select(p => new NPointF(p.X + dx, p.Y + dy)).ToArray();
        }

        public override void Paint(NPaintContext context)
        {
            var points = Points;
            var stroke = GetEffective(style => style.StrokeStyle) ?? new NStrokeStyle(System.Drawing.Color.Black);
            if (Visible && points.Length > 1)
            {
                using (var pen = stroke.CreatePen())
                {
                    // Every path here ends in an arrow. Nevron draws arrowheads only where the
                    // shape's arrowhead styles ask for them.
                    pen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    context.Graphics.DrawLines(pen, points.Select(p => p.ToPointF()).ToArray());
                }
            }
            base.Paint(context);
        }
    }
}
