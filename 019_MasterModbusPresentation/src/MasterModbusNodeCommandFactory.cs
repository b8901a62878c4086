using System;
using System.Linq;
using CommandProcessor;
using MasterModbus.Application;
using MasterModbus.Presentation.Properties;
using Nevron.UI.WinForm.Controls;

namespace MasterModbus.Presentation;

/// <summary>
/// The commands of the master's root node.
/// </summary>
internal sealed class MasterModbusNodeCommandFactory
{
    private readonly ISlaveDevicesComponent _slaveDevicesComponent;

    /// <summary>
    /// The commands ask nothing of the host, so its command processor is not kept.
    /// </summary>
    public MasterModbusNodeCommandFactory(ISlaveDevicesComponent slaveDevicesComponent, ICommandProcessor commandProcessor)
    {
        _slaveDevicesComponent = slaveDevicesComponent;
    }

    /// <summary>
    /// Adds a slave device on the first link that has room for one (its settings panel moves it to
    /// another); throws InvalidOperationException when every link is full.
    /// </summary>
    public NCommand CreateAddSlaveDeviceCommand(MasterModbusNodeContainer container, IGetInterfaceService getInterface)
    {
        var command = new NCommand(new NCommandProperties { Text = Resources.AddDevice });
        command.Click += (_, _) =>
        {
            var link = getInterface.GetAllAvailableInterfaces().FirstOrDefault()
                       ?? throw new InvalidOperationException(Resources.AllInterfacesAreBusy);
            container.AddSlaveDeviceNode(_slaveDevicesComponent.AddNewSlaveDevice(link.Name, link.InterfaceType).UniqueId);
        };

        return command;
    }
}
