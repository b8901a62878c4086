using System;
using System.Collections.Generic;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// The master's nodes of the project tree: its root, and under it one node per slave device.
/// </summary>
internal sealed class TreeNodeCollection
{
    private readonly Dictionary<Guid, NTreeNode> _deviceNodes = new();

    public TreeNodeEx Root { get; private set; }

    public void AddRootNode(TreeNodeEx node) => Root = node;

    public void AddSlaveDeviceNode(Guid deviceUniqueId, NTreeNode node)
    {
        _deviceNodes[deviceUniqueId] = node;
        Root.Nodes.Add(node);
    }

    public NTreeNode GetBySlaveDeviceUniqueId(Guid deviceUniqueId) =>
        _deviceNodes.TryGetValue(deviceUniqueId, out var node) ? node : null;

    /// <summary>
    /// Takes the device's node out of the tree.
    /// </summary>
    public void RemoveBySlaveDeviceUniqueId(Guid deviceUniqueId)
    {
        if (_deviceNodes.TryGetValue(deviceUniqueId, out var node))
        {
            _deviceNodes.Remove(deviceUniqueId);
            node.Dispose();
        }
    }
}
