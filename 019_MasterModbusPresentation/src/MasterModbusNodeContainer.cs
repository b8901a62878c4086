using System;
using System.Linq;
using CommandProcessor;
using MasterModbus.Application;
using MasterModbus.Application.BoundaryDataObjects;
using MasterModbus.Domain;
using MasterModbus.Messages.CommandResults;
using MasterModbus.Messages.Commands;
using MasterModbus.Presentation.Adapters;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

namespace MasterModbus.Presentation;

/// <summary>
/// The root node of the master in the project tree ("Master Modbus"), with the slave devices under it.
/// </summary>
internal sealed class MasterModbusNodeContainer : INodeContainer, IDisposable
{
    private readonly TreeNodeCollection _treeNodes;
    private readonly ISlaveDevicesComponent _slaveDevicesComponent;
    private readonly ICommandProcessor _commandProcessor;
    private readonly SlaveDeviceNodeContainerFactory _nodeContainerFactory;
    private readonly IVariableComponent _variableComponent;
    private readonly MasterModbusModel _model;

    /// <summary>
    /// The root's commands are made by MasterModule from the command factory, so it is not kept.
    /// </summary>
    public MasterModbusNodeContainer(TreeNodeCollection treeNodes, ISlaveDevicesComponent slaveDevicesComponent,
        ICommandProcessor commandProcessor, SlaveDeviceNodeContainerFactory nodeContainerFactory,
        MasterModbusNodeCommandFactory commandFactory, IVariableComponent variableComponent, MasterModbusModel model)
    {
        _treeNodes = treeNodes;
        _slaveDevicesComponent = slaveDevicesComponent;
        _commandProcessor = commandProcessor;
        _nodeContainerFactory = nodeContainerFactory;
        _variableComponent = variableComponent;
        _model = model;
    }

    public event EventHandler Disposed;

    public System.Windows.Forms.Control TopControl => null;

    public System.Windows.Forms.Control Content { get; set; }

    /// <summary>
    /// Loads the slave devices and variables that the host keeps for the project, each device whose link
    /// the device description still has, and puts their nodes under the root.
    /// </summary>
    public void LoadStoreModels(IGetInterfaceService getInterface)
    {
        if (_commandProcessor.Handle(new GetSlaveDevicesCommand()) is not SlaveDevicesResult stored)
        {
            return;
        }

        var links = getInterface.GetAllInterfaces().Select(link => link.Name).ToList();
        foreach (var device in stored.Devices.Where(device => links.Contains(device.InterfaceName)))
        {
            _slaveDevicesComponent.AddDeviceFromData(new SlaveDeviceData(device.UniqueId, device.Name,
                (InterfaceType)device.InterfaceType, device.InterfaceName, device.Address, device.Comment, device.AttemptCount,
                ByName<ModbusProtocol>(device.Protocol), device.IpAddress, device.Port, device.IsElderByteForward,
                device.IsElderRegisterForward, device.ResponseTimeout, device.Variables));
            foreach (var variable in stored.Variables.Where(variable => variable.DeviceUniqueId == device.UniqueId))
            {
                _variableComponent.AddVariableToDevice(new VariableModelData(variable.VariableUniqueId, variable.Name,
                    ByName<VariableType>(variable.Type), variable.Register, ByName<ModbusFunction>(variable.Function),
                    variable.Period, variable.Comment, variable.Bit, variable.VariableAsCommand, variable.ByChanging,
                    variable.RegisterCount), device.UniqueId);
            }

            AddSlaveDeviceNode(device.UniqueId);
        }
    }

    public void AddSlaveDeviceNode(Guid deviceUniqueId) => _nodeContainerFactory.Create(deviceUniqueId);

    public NTreeNode GetTreeNode() => _treeNodes.Root;

    public IModelInfo GetModelInfo() => _model;

    /// <summary>
    /// The root holds no settings; each device checks its own.
    /// </summary>
    public ValidationResult ValidateData() => ValidationResult.Success;

    public void UpdateTreeNodeText()
    {
    }

    public void UpdateModelFromParameters(out string errorString) => errorString = string.Empty;

    public void Dispose() => Disposed?.Invoke(this, EventArgs.Empty);

    private static T ByName<T>(Enum value) where T : struct => (T)Enum.Parse(typeof(T), value.ToString());
}
