using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;

namespace ElreVio.Visualization.Presenters
{
    /// <summary>
    /// What a drop in the tree means: the node dragged, the node it goes into and its place there. A move puts
    /// it beside the node under the mouse; a copy into that node, at its end.
    /// </summary>
    internal sealed class ExtractDropInfoService : IExtractDropInfoService
    {
        public (NTreeNode DragNode, NTreeNode DropNode, int DropIndex) FromDragDropEventArgs(NLightUIItemDragDropEventArgs e)
        {
            var tree = (NTreeViewEx)e.Item.TreeView;
            var target = tree.VisibleNodeFromY(e.MousePosition.Y);
            if (HasCopyDropEffect(e))
            {
                return (e.Item, target, target.Nodes.Count);
            }
            return (e.Item, (NTreeNode)target.Parent, tree.GetDropTargetIndex(target, new NPoint(e.MousePosition.X, e.MousePosition.Y)));
        }

        public bool HasCopyDropEffect(NLightUIItemDragDropEventArgs e) => (e.Effect & DragDropEffects.Copy) != 0;

        public bool HasChangeIndexDropEffect(NLightUIItemDragDropEventArgs e) => (e.Effect & DragDropEffects.Move) != 0;
    }
}
