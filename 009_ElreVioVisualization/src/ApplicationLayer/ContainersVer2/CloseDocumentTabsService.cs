/*
 * Closes the open document tabs whose editors show any of the given tree nodes, finding each tab
 * through the find service and removing it through the host.
 */
using System.Collections.Generic;
using System.Linq;
using ElreVio.Visualization.Domain;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.ApplicationLayer.ContainersVer2;

internal sealed class CloseDocumentTabsService
{
    private readonly IFindDocumentTabService _findDocumentTabService;
    private readonly IHostContract _host;

    public CloseDocumentTabsService(IFindDocumentTabService findDocumentTabService, IHostContract host)
    {
        _findDocumentTabService = findDocumentTabService;
        _host = host;
    }

    internal void CloseByTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes)
    {
        // Lazy query: each lookup runs only when the loop reaches it, and nodes with no open tab
        // yield null and are skipped.
        var tabs = treeNodes.Select(item => _findDocumentTabService.FindByTreeNode(item.UniqueId)).Where(item => item != null);
        foreach (var tab in tabs)
        {
            _host.RemoveContainer(tab);
        }
    }
}
