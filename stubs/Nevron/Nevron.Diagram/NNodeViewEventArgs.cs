// Stand-in for Nevron's event of a node in a view.
using System;
using Nevron.Dom;

namespace Nevron.Diagram
{
    public class NNodeViewEventArgs : EventArgs
    {
        public NNodeViewEventArgs(INNode node, object view)
        {
            Node = node;
            View = view;
        }

        public INNode Node { get; }

        public object View { get; }

        public bool Handled { get; set; }
    }
}
