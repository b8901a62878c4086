// Stand-in for the IDE SDK's tree node helpers: all nodes below a node, and disposing nodes.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Owen.ExternalInterfaces
{
    public static class TreeNodeExtensions
    {
        public static IEnumerable<TreeNode> GetAllChildTreeNodes(this TreeNode node)
        {
            return node.Nodes.Cast<TreeNode>().SelectMany(child => new[] { child }.Concat(child.GetAllChildTreeNodes())).ToList();
        }

        public static void DisposeTreeNodes(this IEnumerable<TreeNode> nodes)
        {
            foreach (var node in nodes.OfType<NTreeNode>())
            {
                node.Dispose();
            }
        }
    }
}
