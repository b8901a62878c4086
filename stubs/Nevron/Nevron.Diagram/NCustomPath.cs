// Stand-in for Nevron's path primitive: points with their path point types (as System.Drawing's path keeps them).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NCustomPath : NPrimitiveModel
    {
        public NCustomPath(GraphicsPath path, PathType type)
            : this(path.PathPoints.Select(p => new NPointF(p.X, p.Y)).ToArray(), path.PathTypes, type)
        {
        }

        public NCustomPath(NPointF[] points, byte[] pointTypes, PathType type)
        {
            Points = points;
            lIl1II111I = pointTypes;
            Type = type;
            UpdateModelBounds();
        }

        public NPointF[] Points { get; private set; }

        /// <summary>The path point types (the library's member name, read by 009).</summary>
        public byte[] lIl1II111I { get; }

        public PathType Type { get; }

        protected override void OffsetContent(float dx, float dy)
        {
            Points = Points.Select(p => new NPointF(p.X + dx, p.Y + dy)).ToArray();
        }

        public override void UpdateModelBounds()
        {
            if (Points.Length == 0)
            {
                return;
            }
            var minX = Points.Min(p => p.X);
            var minY = Points.Min(p => p.Y);
            _bounds = new NRectangleF(minX, minY, Points.Max(p => p.X) - minX, Points.Max(p => p.Y) - minY);
        }

        protected override void PaintPrimitive(Graphics graphics, NFillStyle fill, NStrokeStyle stroke)
        {
            if (Points.Length < 2 || stroke == null || stroke.Color.A == 0)
            {
                return;
            }
            using (var path = new GraphicsPath(Points.Select(p => p.ToPointF()).ToArray(), lIl1II111I))
            using (var pen = stroke.CreatePen())
            {
                graphics.DrawPath(pen, path);
            }
        }
    }
}
