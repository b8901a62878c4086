// Stand-in for the IDE SDK's editor that offers library components.
using System;
using System.Collections.Generic;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IDocumentContainerWithLibraryComponents
    {
        IEnumerable<ILibraryGroupDescriptor> GetLibraryGroupDescriptors();

        void InitializeLibrary(Type typeLibraryDocument);
    }
}
