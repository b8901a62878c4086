// Stand-in for Nevron's batch delete of nodes: each is taken from its parent, told to the document's event
// sink (which may refuse a removal).
using System.Linq;
using Nevron.Dom;

namespace Nevron.Diagram.Batches
{
    public class NBatchDelete : NBatchAction
    {
        public NBatchDelete(NDocument document, NNodeList nodes) : base(document, nodes)
        {
        }

        public bool CanDelete(bool checkProtection = true) => Nodes.All(node => node.ParentNode is NDiagramElementCollection);

        public NBatchResult Delete(bool record = true)
        {
            var succeeded = true;
            foreach (var node in Nodes.OfType<NDiagramElement>().ToList())
            {
                var sink = (Document ?? node.Drawing)?.EventSinkService;
                if (!(node.ParentNode is NDiagramElementCollection parent) || (sink != null && !sink.OnNodeRemoving(node)))
                {
                    succeeded = false;
                    continue;
                }
                parent.RemoveChild(node);
                sink?.OnNodeRemoved(node);
            }
            return new NBatchResult(succeeded);
        }
    }
}
