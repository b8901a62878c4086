// Stand-in for the IDE SDK's view that holds a document (a document tab's editor).
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IDocumentContainer
    {
        IDocument Document { get; }
    }
}
