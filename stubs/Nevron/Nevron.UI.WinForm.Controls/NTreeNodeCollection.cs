// Stand-in for the child nodes of a Nevron tree node: the Windows Forms node's children, with a change
// event and a sort (that keeps the tree's selection).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NTreeNodeCollection : NLightUIItemCollection
    {
        private readonly TreeNodeCollection _nodes;

        public NTreeNodeCollection(TreeNodeCollection nodes)
        {
            _nodes = nodes;
        }

        public event EventHandler Changed;

        public int Count => _nodes.Count;

        public NTreeNode this[int index] => (NTreeNode)_nodes[index];

        public int IndexOf(NTreeNode node) => _nodes.IndexOf(node);

        public void Add(NTreeNode node)
        {
            _nodes.Add(node);
            OnChanged();
        }

        public void Remove(NTreeNode node)
        {
            _nodes.Remove(node);
            OnChanged();
        }

        public void Sort(IComparer comparer, bool recursive)
        {
            var sorted = _nodes.Cast<NTreeNode>().OrderBy(node => node, Comparer<NTreeNode>.Create((x, y) => comparer.Compare(x, y))).ToArray();
            // The node that is or holds the selected one stays in the tree (a removed selected node moves the selection); the others go around it.
            var kept = sorted.FirstOrDefault()?.TreeView?.SelectedNode;
            while (kept != null && !sorted.Contains(kept as NTreeNode))
            {
                kept = kept.Parent;
            }
            foreach (var node in sorted.Where(node => node != kept))
            {
                _nodes.Remove(node);
            }
            for (var index = 0; index < sorted.Length; index++)
            {
                if (sorted[index] != kept)
                {
                    _nodes.Insert(index, sorted[index]);
                }
            }
            if (recursive)
            {
                foreach (var node in sorted)
                {
                    node.Nodes.Sort(comparer, true);
                }
            }
            OnChanged();
        }

        public override IEnumerator GetEnumerator() => _nodes.GetEnumerator();

        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>The node these nodes are the children of (null for a tree's own nodes).</summary>
        public NTreeNode Owner { get; internal set; }

        public override NLightUIItem FirstVisible => Count > 0 ? this[0] : null;

        public void AddRange(NTreeNode[] nodes)
        {
            _nodes.AddRange(nodes);
            OnChanged();
        }

        public void Insert(int index, NTreeNode node)
        {
            _nodes.Insert(index, node);
            OnChanged();
        }

        public void Clear()
        {
            _nodes.Clear();
            OnChanged();
        }

        public void Suspend() => _nodes.Cast<TreeNode>().FirstOrDefault()?.TreeView?.BeginUpdate();

        public void Resume() => _nodes.Cast<TreeNode>().FirstOrDefault()?.TreeView?.EndUpdate();
    }
}
