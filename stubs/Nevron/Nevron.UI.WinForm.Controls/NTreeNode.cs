// Stand-in for Nevron's tree node: a Windows Forms tree node whose child nodes tell of their changes and sort;
// disposing it takes it out of its tree.
using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NTreeNode : TreeNode, IDisposable, NLightUIItem
    {
        public void Dispose()
        {
            Remove();
        }

        public NTreeNode()
        {
            Nodes = new NTreeNodeCollection(base.Nodes);
        }

        public new NTreeNodeCollection Nodes { get; }

        NLightUIItem NLightUIItem.Parent => Parent as NTreeNode;
    }
}
