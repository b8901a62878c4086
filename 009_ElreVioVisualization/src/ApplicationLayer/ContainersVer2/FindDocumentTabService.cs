/*
 * Locates open document tabs in the host, either by the tree node an editor shows or by document
 * id; both lookups return null when nothing matches.
 */
using System;
using System.Linq;
using ElreVio.Visualization.Elements;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.ApplicationLayer.ContainersVer2;

internal sealed class FindDocumentTabService : IFindDocumentTabService
{
    private readonly IHostContract _host;

    public FindDocumentTabService(IHostContract host)
    {
        _host = host ?? throw new ArgumentNullException(nameof(host));
    }

    public NUIDocument? FindByTreeNode(Guid treeNodeUniqueId)
    {
        // Returns the first matching tab in the host's tab order.
        return _host.GetDocumentTabs().FirstOrDefault(item => ContainsTreeNodeEditor(item, treeNodeUniqueId));
    }

    public NUIDocument? FindByDocumentId(Guid documentUniqueId)
    {
        return _host.GetDocumentTabs().FindAmongOpenedDocuments(documentUniqueId);
    }

    /// <summary>
    /// A tab matches only when its client is a view panel whose main view is an editor for that
    /// tree node; any other tab yields false.
    /// </summary>
    private static bool ContainsTreeNodeEditor(NUIDocument tab, Guid treeNodeUniqueId)
    {
        if (tab.Client is not IViewPanel viewPanel)
        {
            return false;
        }
        if (viewPanel.GetMainView() is not IEditorController editor)
        {
            return false;
        }
        return Equals(editor.TreeNodeUniqueId, treeNodeUniqueId);
    }
}
