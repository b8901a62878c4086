/*
 * Handles a drag-and-drop of a screen within the tree; copy drops are refused. It moves the tree
 * node first, then moves the screen's view model among the destination loop's children, and
 * finally moves the screen's shape inside the loop's own collection to the same position.
 */
using System;
using ElreVio.Visualization.ApplicationLayer;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.Presenters.Series200;

internal sealed class VisualizationTreePresenter :
    IVisualizationTreePresenter
{
    readonly IExtractDropInfoService _extractDropInfoService;
    readonly MoveTreeNodeService _moveTreeNodeService;

    public VisualizationTreePresenter(IExtractDropInfoService extractDropInfoService)
    {
        _extractDropInfoService = extractDropInfoService;

        _moveTreeNodeService = new MoveTreeNodeService();
    }

    public void OnDragDrop(NLightUIItemDragDropEventArgs e)
    {
        if (_extractDropInfoService.HasCopyDropEffect(e))
            throw new NotSupportedException();

        var (targetNode, destParentNode, insertingPosition) = _extractDropInfoService.FromDragDropEventArgs(e);

        if (!destParentNode.IsExpanded)
            destParentNode.Expand();
        
        _moveTreeNodeService.MoveNodeTo(targetNode, destParentNode, insertingPosition);

        var screenModel = targetNode.GetDataBoundItem<ScreenViewModel>();
        var destParentModel = destParentNode.GetDataBoundItem<LoopViewModel>();


        // The destination loop is passed as both old and new parent, so the screen model must
        // already be among its children or MoveModelTo throws; the same-parent index adjustment
        // then applies.
        _moveTreeNodeService.MoveModelTo(screenModel, destParentModel, destParentModel, insertingPosition); 

        destParentModel.MoveShapeToOwnCollection(screenModel.Shape, insertingPosition);
    }
}
