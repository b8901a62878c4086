// Stand-in for Nevron's list of document nodes (the diagram elements of a drawing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nevron.Collections;
using Nevron.Diagram;
using Nevron.Filters;

namespace Nevron.Dom
{
    [Serializable]
    public class NNodeList : NList
    {
        public NNodeList()
        {
        }

        public NNodeList(IEnumerable nodes)
        {
            AddRange(nodes.Cast<NDiagramElement>());
        }

        public void Add(INNode node) => base.Add((NDiagramElement)node);

        public NNodeList Filter(NInstanceOfTypeFilter filter) => new NNodeList(this.Where(filter.Filter));

        public Array ToArray(Type type)
        {
            var array = Array.CreateInstance(type, Count);
            for (var i = 0; i < Count; i++)
            {
                array.SetValue(this[i], i);
            }
            return array;
        }

        public bool Exist(Func<INNode, bool> predicate) => this.Any(node => predicate(node));
    }
}
