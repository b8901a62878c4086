// Stand-in for Nevron's event of a node's bounds about to change.
using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    public class NNodeBoundsCancelEventArgs : EventArgs
    {
        public NNodeBoundsCancelEventArgs(NModel node, NRectangleF newBounds)
        {
            Node = node;
            NewBounds = newBounds;
        }

        public NModel Node { get; }

        public NRectangleF NewBounds { get; set; }

        public bool Cancel { get; set; }
    }
}
