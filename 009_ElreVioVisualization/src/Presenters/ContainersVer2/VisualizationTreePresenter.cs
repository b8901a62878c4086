/*
 * Handles a drag-and-drop in the visualization tree; copy drops are refused with
 * NotSupportedException. From the drop it takes the dragged node, the new parent and the position,
 * and expands the parent if it is collapsed. It then sends a MoveTreeNodeCommand to the command
 * processor and checks the result. Only after that does it apply the same move to the description
 * model and then to the tree nodes.
 */
using System;
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Domain;
using CommandProcessor;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using VisualizationContext.Messages.Commands;

namespace ElreVio.Visualization.Presenters.ContainersVer2;

internal sealed class VisualizationTreePresenter :
    IVisualizationTreePresenter
{
    readonly ICommandProcessor _visualizationModule;
    readonly IExtractDropInfoService _extractDropInfoService;
    readonly MoveTreeNodeService _moveTreeNodeService;

    public VisualizationTreePresenter(ICommandProcessor visualizationModule, IExtractDropInfoService extractDropInfoService)
    {
        _visualizationModule = visualizationModule;
        _extractDropInfoService = extractDropInfoService;

        _moveTreeNodeService = new MoveTreeNodeService();
    }

    public void OnDragDrop(NLightUIItemDragDropEventArgs e)
    {
        if (_extractDropInfoService.HasCopyDropEffect(e))
            throw new NotSupportedException();

        var (childTreeNode, parentTreeNode, insertingPosition) = _extractDropInfoService.FromDragDropEventArgs(e);
        if (!parentTreeNode.IsExpanded)
            parentTreeNode.Expand();

        var referencedModel = childTreeNode.GetDataBoundItem<ITreeNodeDescription>();

        // Read before MoveNodeTo changes the node's Parent; reading it afterwards would give the
        // new parent.
        var fromReferencedModel = childTreeNode.Parent.GetDataBoundItem<ITreeNodeDescription>();
        var destReferencedModel = parentTreeNode.GetDataBoundItem<ITreeNodeDescription>();

        // The command runs and is checked before any local change, so a failed command leaves both
        // the model and the tree as they were.
        _visualizationModule.Handle(
            new MoveTreeNodeCommand(referencedModel.UniqueId, destReferencedModel.UniqueId, insertingPosition))
            .ThrowIfCommandExecutedWithException();

        _moveTreeNodeService.MoveModelTo(referencedModel, fromReferencedModel, destReferencedModel, insertingPosition);

        // Gets the same original position as MoveModelTo; each method adjusts it for a same-parent
        // move on its own.
        _moveTreeNodeService.MoveNodeTo(childTreeNode, parentTreeNode, insertingPosition);
    }
}
