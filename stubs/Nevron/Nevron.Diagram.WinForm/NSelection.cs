// Stand-in for Nevron's selection of a view: the nodes selected, with a change event.
using System;
using System.Collections;
using System.Linq;
using Nevron.Dom;

namespace Nevron.Diagram.WinForm
{
    public class NSelection
    {
        private NNodeList _nodes = new NNodeList();

        public event EventHandler Changed;

        public NNodeList Nodes => new NNodeList(_nodes);

        public void SingleSelect(INNode node) => SingleSelect(new NNodeList(new[] { node }));

        public void SingleSelect(IEnumerable nodes)
        {
            _nodes = new NNodeList(nodes);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void AddToSelection(INNode node)
        {
            if (!_nodes.Contains(node))
            {
                _nodes.Add(node);
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void DeselectAll()
        {
            if (_nodes.Count > 0)
            {
                _nodes = new NNodeList();
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Drops the nodes no longer in a drawing.</summary>
        internal void Prune()
        {
            if (_nodes.Any(node => node.Drawing == null))
            {
                _nodes = new NNodeList(_nodes.Where(node => node.Drawing != null));
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
