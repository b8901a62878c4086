// Stand-in for Nevron's point of floats.
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public struct NPointF
    {
        public static readonly NPointF Empty = new NPointF();

        public NPointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public NPointF(PointF point) : this(point.X, point.Y)
        {
        }

        public float X { get; set; }

        public float Y { get; set; }

        public bool IsEmpty => X == 0 && Y == 0;

        public void Translate(float dx, float dy)
        {
            X += dx;
            Y += dy;
        }

        public PointF ToPointF() => new PointF(X, Y);

        public static bool operator ==(NPointF a, NPointF b) => a.X == b.X && a.Y == b.Y;

        public static bool operator !=(NPointF a, NPointF b) => !(a == b);

        public override bool Equals(object obj) => obj is NPointF other && this == other;

        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);

        public override string ToString() => $"{{X={X}, Y={Y}}}";
    }
}
