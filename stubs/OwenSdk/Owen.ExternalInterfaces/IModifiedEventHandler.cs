// Stand-in for the IDE SDK's receiver of a document's modifications.
using Nevron.Diagram;

namespace Owen.ExternalInterfaces
{
    public interface IModifiedEventHandler
    {
        void OnModified(NDocument document);
    }
}
