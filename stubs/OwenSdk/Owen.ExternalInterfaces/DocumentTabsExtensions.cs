// Stand-in for the IDE SDK's look-up of an open document tab by the unique id of the document its editor shows.
using System;
using System.Collections.Generic;
using System.Linq;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces.Interfaces;

namespace Owen.ExternalInterfaces
{
    public static class DocumentTabsExtensions
    {
        public static NUIDocument FindAmongOpenedDocuments(this IEnumerable<NUIDocument> tabs, Guid documentUniqueId)
        {
            return tabs.FirstOrDefault(tab =>
            {
                var container = tab.Client as IDocumentContainer ?? (tab.Client as IViewPanel)?.GetMainView() as IDocumentContainer;
                return container?.Document != null && container.Document.UniqueId == documentUniqueId;
            });
        }
    }
}
