// Stand-in for Nevron's drag-and-drop data of drawing nodes: copies of the dragged masters' shapes, to be
// added to a document.
using Nevron.Diagram.Batches;
using Nevron.Dom;

namespace Nevron.Diagram.WinForm
{
    public class NDrawingDataObject
    {
        public NDrawingDataObject(NNodeList elements)
        {
            Elements = elements;
        }

        public NNodeList Elements { get; }

        public void AddInComposite(NDocument document, NDiagramElementCollection target)
        {
            new NBatchInsert(document, Elements).Insert(target);
        }
    }
}
