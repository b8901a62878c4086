// Stand-in for Nevron's handler of a document event.
namespace Nevron.Diagram
{
    public delegate void DocumentEventHandler(NDocumentEventArgs args);
}
