using System;
using CommandProcessor;
using MasterModbus.Application;
using MasterModbus.Domain;
using MasterModbus.Messages.Events;
using MasterModbus.Presentation.Adapters;

namespace MasterModbus.Presentation;

/// <summary>
/// Applies to the master's variables what the host's logic context changed in them: a new name, a new
/// layout (type, register, count, bit, function), or the link to a command variable that is gone. The
/// variable table follows through the variables' domain events; the editor of the variable, if shown,
/// is read again. An edit the master refuses throws InvalidOperationException back to the host.
/// </summary>
internal sealed class LogicContextEventHandler : IEventHandler
{
    private readonly SlaveDevicePresenter _presenter;
    private readonly IVariableComponent _variableComponent;
    private readonly IUpdateVariableByRemoteService _updateVariableByRemoteService;

    public LogicContextEventHandler(SlaveDevicePresenter presenter, IVariableComponent variableComponent,
        IUpdateVariableByRemoteService updateVariableByRemoteService)
    {
        _presenter = presenter;
        _variableComponent = variableComponent;
        _updateVariableByRemoteService = updateVariableByRemoteService;
    }

    public void Handle(Event @event)
    {
        switch (@event)
        {
            case VariableNameChangedEvent e:
                _updateVariableByRemoteService.UpdateVariableName(e.Name, e.VariableUniqueId, e.DeviceUniqueId);
                Refresh(e.VariableUniqueId);
                break;

            case VariableLayoutChangedEvent e:
                _updateVariableByRemoteService.UpdateVariableType(ByName<VariableType>(e.Type), e.VariableUniqueId, e.DeviceUniqueId);
                _updateVariableByRemoteService.UpdateVariableRegister(e.Register, e.RegisterCount, e.VariableUniqueId, e.DeviceUniqueId);
                _updateVariableByRemoteService.UpdateVariableBit(e.Bit, e.VariableUniqueId, e.DeviceUniqueId);
                _updateVariableByRemoteService.UpdateVariableFunction(ByName<ModbusFunction>(e.Function), e.VariableUniqueId, e.DeviceUniqueId);
                Refresh(e.VariableUniqueId);
                break;

            case VariableAsCommandChangedEvent e when e.NewValue == Guid.Empty:
                _variableComponent.ResetVariableAsCommand(e.VariableUniqueId);
                Refresh(e.VariableUniqueId);
                break;
        }
    }

    private void Refresh(Guid variableUniqueId)
    {
        var device = _presenter.SelectedDeviceViewModel;
        if (device.SelectedVariable?.VariableUniqueId == variableUniqueId)
        {
            device.SelectedVariable = _presenter.CreateVariableViewModel(variableUniqueId, device.DeviceUniqueId);
        }
    }

    private static T ByName<T>(Enum value) where T : struct => (T)Enum.Parse(typeof(T), value.ToString());
}
