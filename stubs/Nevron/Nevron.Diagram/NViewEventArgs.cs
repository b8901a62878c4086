// Stand-in for Nevron's event of an element in a view.
using System;

namespace Nevron.Diagram
{
    public class NViewEventArgs : EventArgs
    {
        public NViewEventArgs(object view)
        {
            View = view;
        }

        public object View { get; }
    }
}
