// Stand-in for Nevron's drawing document: the views that show it refresh when it asks them.
using System;

namespace Nevron.Diagram
{
    public class NDrawingDocument
    {
        public event EventHandler ViewsRefreshing;

        public void SmartRefreshAllViews()
        {
            ViewsRefreshing?.Invoke(this, EventArgs.Empty);
        }
    }
}
