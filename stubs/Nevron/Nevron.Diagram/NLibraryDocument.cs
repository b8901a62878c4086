// Stand-in for Nevron's library document: the masters of a library tab.
using System.Collections.Generic;

namespace Nevron.Diagram
{
    public class NLibraryDocument : NDrawingDocument
    {
        public NDocumentInfo Info { get; } = new NDocumentInfo();

        public List<NMaster> Masters { get; } = new List<NMaster>();

        public void AddChild(NMaster master) => Masters.Add(master);
    }
}
