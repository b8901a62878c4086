// Stand-in for Nevron's event of a document.
using System;

namespace Nevron.Diagram
{
    public class NDocumentEventArgs : EventArgs
    {
        public NDocumentEventArgs(NDocument document)
        {
            Document = document;
        }

        public NDocument Document { get; }
    }
}
