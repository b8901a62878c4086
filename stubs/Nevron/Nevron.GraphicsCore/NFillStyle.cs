// Stand-in for Nevron's fill style: the brush a shape is filled with.
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public abstract class NFillStyle : ICloneable
    {
        public abstract object Clone();

        /// <summary>Fills the rectangle on the graphics.</summary>
        public abstract void Fill(Graphics graphics, RectangleF rectangle);

        public virtual NArgbColor GetPrimaryColor() => new NArgbColor(Color.Black);

        public virtual void Dispose()
        {
        }
    }
}
