using System;
using System.Collections.Generic;
using CommandProcessor;
using MasterModbus.Application;
using MasterModbus.Application.BoundaryDataObjects;
using MasterModbus.Domain;
using MasterModbus.Messages.CommandResults;
using MasterModbus.Messages.Commands;
using MasterModbus.Messages.Events;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Tells the host what the master changes, with the commands of MasterModbus.Messages through the
/// host's command processor and the events of MasterModbus.Messages.Events through its event
/// aggregator, and asks the host what only it knows: the project's variables, the device description
/// and overlaps with other variables. Enums cross by name, since the host's VariableType numbers
/// differ.
/// </summary>
internal sealed class OutputAdapter : IOutputAdapter
{
    private readonly ICommandProcessor _commandProcessor;
    private readonly IEventAggregator _eventAggregator;

    public OutputAdapter(ICommandProcessor commandProcessor, IEventAggregator eventAggregator)
    {
        // Both dependencies are required, and a null one throws at construction rather than at
        // first use.
        _commandProcessor = commandProcessor ?? throw new ArgumentNullException(nameof(commandProcessor));
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
    }

    /// <summary>
    /// Null when the host answers with anything other than a VariableResult.
    /// </summary>
    public BindingVariableData GetVariableByUniqueId(Guid variableUniqueId) =>
        ToBindingData(_commandProcessor.Handle(new GetVariableCommand(variableUniqueId)));

    /// <summary>
    /// Returns null when the user cancelled the choice.
    /// </summary>
    public BindingVariableData SelectVariable(VariableType preferVariableType, Guid currentVariableId) =>
        ToBindingData(_commandProcessor.Handle(new SelectVariableCommand(ByName<Messages.VariableType>(preferVariableType), currentVariableId)));

    /// <summary>
    /// Throws VariableAddressesIntersectedException when the host finds the layout overlapping other
    /// variables.
    /// </summary>
    public void ChangeVariableRegister(VariableValidatingData variableData, Guid variableUniqueId, Guid deviceUniqueId) =>
        ThrowIfIntersected(_commandProcessor.Handle(new ChangeVariableRegisterCommand(
            ByName<Messages.VariableType>(variableData.VariableType), variableData.Register, variableData.RegisterCount,
            variableData.Bit, ByName<Messages.ModbusFunction>(variableData.Function), variableUniqueId, deviceUniqueId)));

    public TypeDependentVariableParameters ChangeVariableType(VariableType type, uint register, int registerCount, uint bit,
        ModbusFunction function, Guid variableUniqueId, Guid deviceUniqueId)
    {
        // Throws before returning, so the caller gets no parameters for a layout the host
        // rejected.
        ThrowIfIntersected(_commandProcessor.Handle(new ChangeVariableTypeCommand(ByName<Messages.VariableType>(type),
            register, registerCount, bit, ByName<Messages.ModbusFunction>(function), variableUniqueId, deviceUniqueId)));

        // Reached only when no overlap was reported, and returns the requested type and function
        // unchanged.
        return new TypeDependentVariableParameters(type, function);
    }

    /// <summary>
    /// Property changes are published as events, while additions, removals and queries go through
    /// the command processor.
    /// </summary>
    public void NotifyOnVariableNameChanging(string name, Guid variableUniqueId, Guid deviceUniqueId) =>
        _eventAggregator.Publish(new VariableNameChangedEvent(name, variableUniqueId, deviceUniqueId));

    /// <summary>
    /// A period of -1 is the disabled one.
    /// </summary>
    public void NotifyOnVariablePeriodChanging(int period, Guid variableUniqueId, Guid deviceUniqueId) =>
        _eventAggregator.Publish(period == -1
            ? VariablePollingPeriodChangedEvent.AsDisabled(variableUniqueId, deviceUniqueId)
            : VariablePollingPeriodChangedEvent.WithPeriod(period, variableUniqueId, deviceUniqueId));

    public void NotifyOnVariableAsCommandChanging(Guid oldValue, Guid newValue, Guid variableUniqueId, Guid deviceUniqueId) =>
        _eventAggregator.Publish(new VariableAsCommandChangedEvent(oldValue, newValue, variableUniqueId, deviceUniqueId));

    public void NotifyOnVariableCommentChanging(string comment, Guid variableUniqueId, Guid deviceUniqueId) =>
        _eventAggregator.Publish(new VariableCommentChangedEvent(comment, variableUniqueId, deviceUniqueId));

    public void NotifyOnVariableByChanging(bool byChanging, Guid variableUniqueId, Guid deviceUniqueId) =>
        _eventAggregator.Publish(new VariableByChangingChangedEvent(byChanging, variableUniqueId, deviceUniqueId));

    public void AddVariable(VariableModelData variable, Guid deviceUniqueId) =>
        _commandProcessor.Handle(new AddVariableCommand(variable.UniqueId, variable.Name,
            ByName<Messages.VariableType>(variable.Type), variable.Register, variable.RegisterCount, variable.Bit,
            ByName<Messages.ModbusFunction>(variable.Function), variable.Period, variable.Comment,
            variable.VariableAsCommand, variable.ByChanging, deviceUniqueId));

    public void RemoveVariableByUniqueId(Guid variableUniqueId, Guid deviceUniqueId) =>
        _commandProcessor.Handle(new RemoveVariableCommand(variableUniqueId, deviceUniqueId));

    public void UpdateSlaveDevice(SlaveDeviceData slaveDevice) =>
        _commandProcessor.Handle(new UpdateSlaveDeviceCommand(ToMessage(slaveDevice)));

    public void AddNewSlaveDevice(SlaveDeviceData slaveDeviceData) =>
        _commandProcessor.Handle(new AddSlaveDeviceCommand(ToMessage(slaveDeviceData)));

    public void RemoveSlaveDeviceByUniqueId(Guid slaveDeviceUniqueId) =>
        _commandProcessor.Handle(new RemoveSlaveDeviceCommand(slaveDeviceUniqueId));

    /// <summary>
    /// Any result that is not a DeviceDescriptionResult throws, so the list is never built from
    /// another kind of reply.
    /// </summary>
    public IEnumerable<InterfaceDescriptionData> GetInterfaceDescriptions() =>
        _commandProcessor.Handle(new GetDeviceDescriptionCommand()) is DeviceDescriptionResult result
            ? DeviceDescriptionTranslator.ConvertInterfaceDescriptionsFrom(result.Description)
            : throw new InvalidOperationException();

    /// <summary>
    /// Any other result, such as a cancelled choice, maps to null.
    /// </summary>
    private static BindingVariableData ToBindingData(CommandResult result) =>
        result is VariableResult variable ? new BindingVariableData(variable.VariableUniqueId, variable.Name) : null;

    /// <summary>
    /// Only an overlap result becomes an exception; every other result passes silently.
    /// </summary>
    private static void ThrowIfIntersected(CommandResult result)
    {
        if (result is VariablesIntersectedResult intersected)
        {
            throw new VariableAddressesIntersectedException(intersected.Message, intersected.VariableUniqueIds);
        }
    }

    /// <summary>
    /// Named arguments: the two byte-order flags stand in the other order here.
    /// </summary>
    private static Messages.SlaveDeviceData ToMessage(SlaveDeviceData data) =>
        new(deviceUniqueId: data.UniqueId, name: data.Name, interfaceType: (int)data.InterfaceType,
            protocol: ByName<Messages.ModbusProtocol>(data.Protocol), address: data.Address,
            interfaceName: data.InterfaceName, attemptCount: data.AttemptCount, responseTimeout: data.ResponseTimeout,
            ipAddress: data.IpAddress, port: data.Port, comment: data.Comment,
            isElderRegisterForward: data.IsElderRegisterForward, isElderByteForward: data.IsElderByteForward,
            variables: data.Variables);

    /// <summary>
    /// Maps by member name, so VariableType.Boolean becomes Messages.VariableType.Boolean whatever
    /// its number. A name missing from T makes Enum.Parse throw ArgumentException.
    /// </summary>
    private static T ByName<T>(Enum value) where T : struct => (T)Enum.Parse(typeof(T), value.ToString());
}
