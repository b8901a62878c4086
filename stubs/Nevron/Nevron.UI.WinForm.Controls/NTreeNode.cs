// Stand-in for Nevron's tree node: a Windows Forms tree node whose child nodes tell of their changes and sort;
// disposing it takes it out of its tree.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NTreeNode : TreeNode, IDisposable, NLightUIItem, NLightUIObject
    {
        public void Dispose()
        {
            Remove();
        }

        public NTreeNode()
        {
            Nodes = new NTreeNodeCollection(base.Nodes) { Owner = this };
        }

        public new NTreeNodeCollection Nodes { get; }

        NLightUIItem NLightUIItem.Parent => Parent as NTreeNode;

        private bool _selected;

        public Image Image { get; set; }

        public new NContextMenu ContextMenu { get; set; }

        public NTooltipInfo TooltipInfo { get; } = new NTooltipInfo(new Control());

        public bool Selected
        {
            get => _selected;
            set
            {
                _selected = value;
                (TreeView as NTreeViewEx)?.SetSelected(this, value);
            }
        }

        /// <summary>The collection the node is in: its parent's nodes, or its tree's.</summary>
        public NLightUIItemCollection OwnerCollection => (Parent as NTreeNode)?.Nodes ?? (TreeView as NTreeViewEx)?.Nodes;
    }
}
