// Stand-in for Nevron's data binding of a tree node: the object a node shows (its tag).
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public static class NTreeNodeExtensions
    {
        public static T GetDataBoundItem<T>(this TreeNode node) where T : class => node?.Tag as T;
    }
}
