using System;
using MasterModbus.Application;
using MasterModbus.Presentation.Details.Views;
using MasterModbus.Presentation.Properties;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Makes the node container of a slave device and its tree node, with the command that removes the
/// device. All devices show the same settings panel and variable table, bound to the device shown.
/// </summary>
internal sealed class SlaveDeviceNodeContainerFactory
{
    private readonly ISlaveDevicesComponent _slaveDevicesComponent;
    private readonly TreeNodeCollection _treeNodes;
    private readonly SlaveDeviceViewModelFactory _viewModelFactory;
    private readonly SlaveDeviceTopView _topView;
    private readonly Lazy<VariableTableView> _tableView;
    private readonly SlaveDevicePresenter _presenter;

    public SlaveDeviceNodeContainerFactory(ISlaveDevicesComponent slaveDevicesComponent, TreeNodeCollection treeNodes,
        SlaveDeviceViewModelFactory viewModelFactory, SlaveDeviceTopView topView, Lazy<VariableTableView> tableView,
        SlaveDevicePresenter presenter)
    {
        _slaveDevicesComponent = slaveDevicesComponent;
        _treeNodes = treeNodes;
        _viewModelFactory = viewModelFactory;
        _topView = topView;
        _tableView = tableView;
        _presenter = presenter;
    }

    /// <summary>
    /// Puts the device's node under the master's root.
    /// </summary>
    public SlaveDeviceNodeContainer Create(Guid deviceUniqueId)
    {
        var container = new SlaveDeviceNodeContainer(deviceUniqueId, _treeNodes, _slaveDevicesComponent, _viewModelFactory, _presenter)
        {
            TopControl = _topView,
            Content = _tableView.Value
        };
        var remove = new NCommand(new NCommandProperties { Text = Resources.RemoveDevice });
        remove.Click += (_, _) =>
        {
            // The shared panels leave the device, if they show it, while it still exists.
            if (_presenter.SelectedDeviceViewModel.DeviceUniqueId == deviceUniqueId)
            {
                container.OnDeactivatedView();
            }

            _slaveDevicesComponent.RemoveDeviceByUniqueId(deviceUniqueId);
            _treeNodes.RemoveBySlaveDeviceUniqueId(deviceUniqueId);
            container.Dispose();
        };
        _treeNodes.AddSlaveDeviceNode(deviceUniqueId,
            new TreeNodeEx(container, new[] { remove }) { Text = _slaveDevicesComponent.GetDeviceName(deviceUniqueId) });

        return container;
    }
}
