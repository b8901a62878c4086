// Stand-in for Nevron's drag-and-drop event of a light item: the item dragged, the mouse in the tree's client
// coordinates, the effect and the cursor to show.
using System;
using System.Windows.Forms;
using Nevron.GraphicsCore;

namespace Nevron.UI.WinForm.Controls
{
    public class NLightUIItemDragDropEventArgs : EventArgs
    {
        public NLightUIItemDragDropEventArgs(NTreeNode item, NPoint mousePosition, DragDropEffects effect)
        {
            Item = item;
            MousePosition = mousePosition;
            Effect = effect;
        }

        public NTreeNode Item { get; }

        public NPoint MousePosition { get; }

        public DragDropEffects Effect { get; set; }

        public Cursor Cursor { get; set; }
    }
}
