/*
 * Tree node commands: a shared command that does nothing, and an adapter that runs a delegate on
 * the given nodes after keeping only the view-model items.
 */
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Presenters;

using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.Visualization.Helper;

internal sealed class EmptyTreeNodeCommand : ITreeNodeCommand
{
    private static readonly ITreeNodeCommand _instance = new EmptyTreeNodeCommand();

    public static ITreeNodeCommand Instance => _instance;

    private EmptyTreeNodeCommand()
    {
    }

    public Guid UniqueId { get; }

    public void Execute(IEnumerable<ITreeNodeDescription> treeNodes)
    {
    }
}

internal sealed class TreeNodeCommand : ITreeNodeCommand
{
    private readonly Action<IEnumerable<BaseVisualizationItemViewModel>> _action;

    public TreeNodeCommand(Action<IEnumerable<BaseVisualizationItemViewModel>> action)
    {
        _action = action;
    }

    public TreeNodeCommand(Action<BaseVisualizationItemViewModel> action)
    {
        // The single-item form passes the first view-model node, or null when none remain after
        // filtering.
        _action = t => action(t.FirstOrDefault());
    }

    public Guid UniqueId { get; }

    public void Execute(IEnumerable<ITreeNodeDescription> treeNodes)
    {
        // Nodes that are not BaseVisualizationItemViewModel are dropped, so the action can receive
        // an empty sequence.
        _action(treeNodes.OfType<BaseVisualizationItemViewModel>());
    }
}
