// Stand-in for Nevron's paint context: the graphics a view paints its document on.
using System.Drawing;

namespace Nevron.GraphicsCore
{
    public class NPaintContext
    {
        public NPaintContext(Graphics graphics, object view)
        {
            Graphics = graphics;
            View = view;
        }

        public Graphics Graphics { get; }

        /// <summary>The view painted.</summary>
        public object View { get; }
    }
}
