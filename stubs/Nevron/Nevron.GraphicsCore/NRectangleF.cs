// Stand-in for Nevron's rectangle of floats.
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public struct NRectangleF
    {
        public static readonly NRectangleF Empty = new NRectangleF();

        public NRectangleF(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public NRectangleF(Rectangle rectangle) : this(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height)
        {
        }

        public NRectangleF(NPointF location, NSizeF size) : this(location.X, location.Y, size.Width, size.Height)
        {
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }

        public float Right => X + Width;

        public float Bottom => Y + Height;

        public bool IsEmpty => Width <= 0 || Height <= 0;

        public NPointF Location
        {
            get => new NPointF(X, Y);
            set
            {
                X = value.X;
                Y = value.Y;
            }
        }

        public NSizeF Size => new NSizeF(Width, Height);

        public NPointF Center => new NPointF(X + Width / 2, Y + Height / 2);

        public NPointF RightTop => new NPointF(Right, Y);

        public NPointF LeftBottom => new NPointF(X, Bottom);

        public bool Contains(NPointF point) => point.X >= X && point.X <= Right && point.Y >= Y && point.Y <= Bottom;

        public bool Contains(NLineSegmentF segment) => Contains(segment.Start) && Contains(segment.End);

        public bool Contains(NRectangleF other) => other.X >= X && other.Right <= Right && other.Y >= Y && other.Bottom <= Bottom;

        public bool IntersectsWith(NRectangleF other) => other.X < Right && X < other.Right && other.Y < Bottom && Y < other.Bottom;

        /// <summary>Whether the segment crosses the rectangle (a horizontal or vertical segment is clipped against it).</summary>
        public bool IntersectsWith(NLineSegmentF segment)
        {
            var minX = Math.Min(segment.Start.X, segment.End.X);
            var maxX = Math.Max(segment.Start.X, segment.End.X);
            var minY = Math.Min(segment.Start.Y, segment.End.Y);
            var maxY = Math.Max(segment.Start.Y, segment.End.Y);
            return minX < Right && X < maxX && minY <= Bottom && Y <= maxY;
        }

        public void Translate(float dx, float dy)
        {
            X += dx;
            Y += dy;
        }

        public bool EqualsWithTolerance(NRectangleF other, float tolerance) =>
            Math.Abs(X - other.X) <= tolerance && Math.Abs(Y - other.Y) <= tolerance
            && Math.Abs(Width - other.Width) <= tolerance && Math.Abs(Height - other.Height) <= tolerance;

        public static NRectangleF Union(NRectangleF a, NRectangleF b)
        {
            if (a.Width == 0 && a.Height == 0 && a.X == 0 && a.Y == 0)
            {
                return b;
            }
            if (b.Width == 0 && b.Height == 0 && b.X == 0 && b.Y == 0)
            {
                return a;
            }
            var x = Math.Min(a.X, b.X);
            var y = Math.Min(a.Y, b.Y);
            return new NRectangleF(x, y, Math.Max(a.Right, b.Right) - x, Math.Max(a.Bottom, b.Bottom) - y);
        }

        public RectangleF ToRectangleF() => new RectangleF(X, Y, Width, Height);

        public Rectangle ToRectangle() => Rectangle.Round(ToRectangleF());

        public static bool operator ==(NRectangleF a, NRectangleF b) => a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;

        public static bool operator !=(NRectangleF a, NRectangleF b) => !(a == b);

        public override bool Equals(object obj) => obj is NRectangleF other && this == other;

        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Width.GetHashCode() * 17) ^ Height.GetHashCode();

        public override string ToString() => $"{{X={X}, Y={Y}, Width={Width}, Height={Height}}}";
    }
}
