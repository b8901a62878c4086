// Stand-in for Nevron's batch operation on a set of nodes of a document.
using System.Linq;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.Batches
{
    public class NBatchAction
    {
        public NBatchAction(NDocument document, NNodeList nodes)
        {
            Document = document;
            Nodes = nodes ?? new NNodeList();
        }

        public NDocument Document { get; }

        public NNodeList Nodes { get; }

        /// <summary>The union of the nodes' bounds.</summary>
        public NRectangleF Bounds => Nodes.OfType<NModel>().Select(node => node.Bounds).DefaultIfEmpty().Aggregate(NRectangleF.Union);

        public NBatchResult ChangeProtection(NAbilities protection, bool record)
        {
            foreach (var model in Nodes.OfType<NModel>())
            {
                model.Protection = protection;
            }
            return new NBatchResult(true);
        }

        public bool CanChangeProtection() => Nodes.All(node => node is NModel);
    }
}
