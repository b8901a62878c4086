// Stand-in for Nevron's batch translation of nodes.
using System.Linq;
using Nevron.Dom;

namespace Nevron.Diagram.Batches
{
    public class NBatchTranslate : NBatchAction
    {
        public NBatchTranslate(NDocument document, NNodeList nodes) : base(document, nodes)
        {
        }

        public bool CanTranslate(float dx, float dy, bool updateBounds, bool checkTransformability) => Nodes.All(node => node is NModel);

        public NBatchResult Translate(float dx, float dy, bool updateBounds, bool checkTransformability)
        {
            if (!CanTranslate(dx, dy, updateBounds, checkTransformability))
            {
                return new NBatchResult(false);
            }
            foreach (var model in Nodes.OfType<NModel>())
            {
                model.Translate(dx, dy);
            }
            return new NBatchResult(true);
        }
    }
}
