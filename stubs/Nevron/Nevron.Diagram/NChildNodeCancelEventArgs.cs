// Stand-in for Nevron's event of a child node about to be removed.
using Nevron.Dom;

namespace Nevron.Diagram
{
    public class NChildNodeCancelEventArgs : NChildNodeEventArgs
    {
        public NChildNodeCancelEventArgs(INNode child) : base(child)
        {
        }

        public bool Cancel { get; set; }
    }
}
