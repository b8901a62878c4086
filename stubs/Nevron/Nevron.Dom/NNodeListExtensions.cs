// Stand-in for Nevron's helper that makes a node list of any sequence of nodes.
using System.Collections.Generic;
using System.Linq;

namespace Nevron.Dom
{
    public static class NNodeListExtensions
    {
        public static NNodeList ToNNodeList<T>(this IEnumerable<T> nodes) where T : INNode => new NNodeList(nodes);
    }
}
