// Stand-in for Nevron's child node event arguments.
using System;

namespace Nevron.Dom
{
    public class NChildNodeEventArgs : EventArgs
    {
        public NChildNodeEventArgs(INNode child)
        {
            Child = child;
        }

        public INNode Child { get; }
    }
}
