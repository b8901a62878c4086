// Stand-in for the child nodes of a Nevron tree node: the Windows Forms node's children, with a change
// event and a sort.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NTreeNodeCollection : IEnumerable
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
            _nodes.Clear();
            _nodes.AddRange(sorted);
            if (recursive)
            {
                foreach (var node in sorted)
                {
                    node.Nodes.Sort(comparer, true);
                }
            }
            OnChanged();
        }

        public IEnumerator GetEnumerator() => _nodes.GetEnumerator();

        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }
}
