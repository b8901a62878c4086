// Stand-in for Nevron's batch insert of nodes into a layer (or other collection) of a document.
using System.Linq;
using Nevron.Dom;

namespace Nevron.Diagram.Batches
{
    public class NBatchInsert : NBatchAction
    {
        public NBatchInsert(NDocument document, NNodeList nodes) : base(document, nodes)
        {
        }

        public bool CanInsert(NDiagramElementCollection target) => Nodes.All(target.CanInsertChild);

        public NBatchResult Insert(NDiagramElementCollection target) => Append(target, true);

        public NBatchResult Append(NDiagramElementCollection target, bool record = true)
        {
            if (!CanInsert(target))
            {
                return new NBatchResult(false);
            }
            foreach (var node in Nodes.ToList())
            {
                target.AddChild(node);
            }
            return new NBatchResult(true);
        }
    }
}
