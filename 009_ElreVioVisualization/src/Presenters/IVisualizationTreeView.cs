/*
 * Exposes a Nevron tree view to its presenter: the visible rectangle, selected nodes, the drop
 * index under a point, node lookup by y coordinate, and adding or initializing nodes.
 */
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using System.Collections.Generic;

namespace ElreVio.Visualization.Presenters
{
    public interface IVisualizationTreeView
    {
        NRectangle ViewRectangle { get; }

        IEnumerable<NTreeNode> GetSelectedTreeNodes();

        int GetDropTargetIndex(NLightUIItem target, NPoint pt);

        void AddTreeNodes(IEnumerable<NTreeNode> treeNodes);

        void InitializeTree(IEnumerable<NTreeNode> treeNodes);

        NTreeNode VisibleNodeFromY(int y);
    }
}
