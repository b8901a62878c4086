/*
 * Finds a domain Document by a selected element's id or by the document's own id.
 */
using System;

namespace ElreVio.Visualization.Domain.ContainersVer2.Editor
{
    public interface IFindDocumentService
    {
        Document FindBySelectedElementId(Guid elementUniqueId);

        Document FindByDocumentId(Guid documentUniqueId);
    }
}
