// Stand-in for the IDE SDK's copy and paste of a document's elements.
using System.Threading.Tasks;

namespace Owen.ExternalInterfaces
{
    public interface ICopyPaste
    {
        void CopyFromDocument();

        Task PasteToDocument();
    }
}
