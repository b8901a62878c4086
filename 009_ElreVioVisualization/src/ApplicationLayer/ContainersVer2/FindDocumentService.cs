using System;
using System.Linq;
using ElreVio.Visualization.Domain.ContainersVer2.Editor;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.ApplicationLayer.ContainersVer2
{
    /// <summary>The module's documents open in the host's tabs, found by their id or by the element selected in them.</summary>
    internal sealed class FindDocumentService : IFindDocumentService
    {
        private readonly IHostContract _host;

        public FindDocumentService(IHostContract host)
        {
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        private System.Collections.Generic.IEnumerable<Document> Documents =>
            _host.GetDocumentTabs().Select(tab => (tab.Client as SimpleEditorScreenView)?.Document).OfType<Document>();

        public Document FindByDocumentId(Guid documentUniqueId) => Documents.FirstOrDefault(document => document.UniqueId == documentUniqueId);

        public Document FindBySelectedElementId(Guid elementUniqueId) =>
            Documents.FirstOrDefault(document => document.SelectedElementProperty?.ElementUniqueId == elementUniqueId);
    }
}
