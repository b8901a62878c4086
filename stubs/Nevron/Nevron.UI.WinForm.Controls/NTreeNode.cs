// Stand-in for Nevron's tree node: a Windows Forms tree node.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NTreeNode : TreeNode
    {
    }
}
