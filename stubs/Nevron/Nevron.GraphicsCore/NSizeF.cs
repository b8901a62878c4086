// Stand-in for Nevron's size of floats.
using System;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public struct NSizeF
    {
        public static readonly NSizeF Empty = new NSizeF();

        public NSizeF(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; set; }

        public float Height { get; set; }

        public bool IsEmpty => Width == 0 && Height == 0;

        public static bool operator ==(NSizeF a, NSizeF b) => a.Width == b.Width && a.Height == b.Height;

        public static bool operator !=(NSizeF a, NSizeF b) => !(a == b);

        public override bool Equals(object obj) => obj is NSizeF other && this == other;

        public override int GetHashCode() => Width.GetHashCode() ^ (Height.GetHashCode() * 397);

        public NSizeF(System.Drawing.SizeF size) : this(size.Width, size.Height)
        {
        }

        public System.Drawing.SizeF ToSizeF() => new System.Drawing.SizeF(Width, Height);
    }
}
