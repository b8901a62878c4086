using System;
using MasterModbus.Application;
using MVP;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Makes the settings panel's view model of a device, read afresh from the device.
/// </summary>
internal sealed class SlaveDeviceViewModelFactory : IViewModelFactory<SlaveDeviceTopViewModel>
{
    private readonly ISlaveDevicesComponent _slaveDevicesComponent;
    private readonly TreeNodeCollection _treeNodes;
    private readonly IGetInterfaceService _getInterface;

    public SlaveDeviceViewModelFactory(ISlaveDevicesComponent slaveDevicesComponent, TreeNodeCollection treeNodes, IGetInterfaceService getInterface)
    {
        _slaveDevicesComponent = slaveDevicesComponent;
        _treeNodes = treeNodes;
        _getInterface = getInterface;
    }

    /// <summary>
    /// A new view model on each call. Refused entries and their errors are not carried over from an
    /// earlier panel.
    /// </summary>
    public SlaveDeviceTopViewModel ByDeviceUniqueId(Guid deviceUniqueId) =>
        new(deviceUniqueId, _slaveDevicesComponent, _treeNodes, _getInterface);
}
