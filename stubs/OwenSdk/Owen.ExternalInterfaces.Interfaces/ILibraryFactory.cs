// Stand-in for the IDE SDK's factory that fills the library browser for an editor.
using System;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface ILibraryFactory
    {
        void InitializeLibrary(IDocumentContainerWithLibraryComponents documentContainer, Type typeLibraryDocument);
    }
}
