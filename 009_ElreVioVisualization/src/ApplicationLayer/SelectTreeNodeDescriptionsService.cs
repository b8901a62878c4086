/*
 * Passes the tree view's selection on to the module facade. SingleSelect clears the selection flag
 * of all other selected tree nodes and then hands the facade a one-item sequence holding the given
 * node's description. MultiSelect hands over the descriptions of every node the tree view reports
 * as selected.
 */
using System.Linq;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Infrastructure.Adapters;
using ElreVio.Visualization.Presenters;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.ApplicationLayer;

sealed class SelectTreeNodeDescriptionsService
{
    readonly IVisualizationTree _visualizationTree;
    readonly BaseVisualizationModuleFacade _visualizationModuleFacade;
    readonly IVisualizationTreeView _treeView;

    public SelectTreeNodeDescriptionsService(
        IVisualizationTree visualizationTree,
        BaseVisualizationModuleFacade visualizationModuleFacade,
        IVisualizationTreeView treeView)
    {
        _visualizationTree = visualizationTree;
        _visualizationModuleFacade = visualizationModuleFacade;
        _treeView = treeView;
    }

    internal void SingleSelect(NTreeNode node)
    {
        var previousSelectedNodes = _treeView.GetSelectedTreeNodes().ToList();
        // With a null node nothing is deselected, and the sequence passed below holds a single
        // null.
        if (node is not null)
            foreach (var item in previousSelectedNodes.Except(Enumerable.Repeat(node, 1)))
                item.Selected = false;
        // The cast throws if the node's Tag is not an ITreeNodeDescription.
        var payload = (ITreeNodeDescription)node ?.Tag;
        _visualizationModuleFacade.SelectTreeNodes(Enumerable.Repeat(payload,1), _visualizationTree);
    }

    internal void MultiSelect(NTreeNode node)
    {
        // Tags that are not ITreeNodeDescription are filtered out rather than cast.
        var previousSelectedNodes = _treeView.GetSelectedTreeNodes().ToList();
        _visualizationModuleFacade.SelectTreeNodes(
            previousSelectedNodes.Select(n => n.Tag).OfType<ITreeNodeDescription>(),
            _visualizationTree);
    }
}
