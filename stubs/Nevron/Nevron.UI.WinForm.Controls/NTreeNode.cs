// Stand-in for Nevron's tree node: a Windows Forms tree node; disposing it takes it out of its tree.
using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NTreeNode : TreeNode, IDisposable
    {
        public void Dispose()
        {
            Remove();
        }
    }
}
