// Stand-in for the IDE's logic context, the project's side of the Modbus master: it keeps the slave devices
// and variables that the master tells it of (its commands and events), answers the master's questions from
// them (the device description, a variable, the variable picker, register overlaps, the stored devices), and
// sends the master the edits made to its variables in the project (published to the handlers the master
// registered with the host); the project file keeps its devices and variables.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using CommandProcessor;
using MasterModbus.Messages;
using MasterModbus.Messages.CommandResults;
using MasterModbus.Messages.Commands;
using MasterModbus.Messages.Events;

namespace Host
{
    public sealed class LogicContext
    {
        private readonly Events _events;

        public LogicContext(Events events)
        {
            _events = events;
        }

        /// <summary>The device's description: its links (interfaces) that slave devices go on.</summary>
        public string DeviceDescription { get; set; } = "{\"DeviceFamily\":{\"DeviceInterfaces\":["
            + "{\"Name\":\"COM1\",\"DisplayName\":\"RS-485 1\",\"InterfaceType\":0,\"MaxDeviceCount\":16},"
            + "{\"Name\":\"COM2\",\"DisplayName\":\"RS-485 2\",\"InterfaceType\":0,\"MaxDeviceCount\":16},"
            + "{\"Name\":\"ETH\",\"DisplayName\":\"Ethernet\",\"InterfaceType\":1,\"MaxDeviceCount\":8}]}}";

        public List<SlaveDeviceData> Devices { get; } = new List<SlaveDeviceData>();

        public BindingList<ModbusVariable> Variables { get; } = new BindingList<ModbusVariable>();

        /// <summary>The events the modules published, in order.</summary>
        public List<Event> Received { get; } = new List<Event>();

        /// <summary>
        /// The variable picker: given the candidates and the variable linked now, the id chosen, Guid.Empty for
        /// none, or null when the user cancelled.
        /// </summary>
        public Func<IList<ModbusVariable>, Guid, Guid?> Pick { get; set; } = ModbusVariablesForm.Pick;

        public CommandResult Handle(Command command)
        {
            switch (command)
            {
                case GetDeviceDescriptionCommand _:
                    return new DeviceDescriptionResult(DeviceDescription);
                case GetSlaveDevicesCommand _:
                    return new SlaveDevicesResult(Devices.ToArray(), Variables.Select(v => v.ToCommand()).ToArray());
                case AddSlaveDeviceCommand add:
                    Devices.Add(add.Device);
                    break;
                case UpdateSlaveDeviceCommand update:
                    Devices[Devices.FindIndex(d => d.UniqueId == update.Device.UniqueId)] = update.Device;
                    break;
                case RemoveSlaveDeviceCommand remove:
                    Devices.RemoveAll(d => d.UniqueId == remove.DeviceUniqueId);
                    foreach (var variable in Variables.Where(v => v.DeviceUniqueId == remove.DeviceUniqueId).ToList())
                    {
                        Remove(variable);
                    }
                    break;
                case AddVariableCommand add:
                    Variables.Add(new ModbusVariable(add));
                    break;
                case RemoveVariableCommand remove:
                    Remove(Find(remove.VariableUniqueId));
                    break;
                case GetVariableCommand get:
                    var found = Find(get.VariableUniqueId);
                    return found == null ? null : new VariableResult(found.UniqueId, found.Name);
                case SelectVariableCommand select:
                    var candidates = Variables.Where(v => v.Type == select.PreferVariableType).ToList();
                    var picked = Pick(candidates, select.CurrentVariableUniqueId);
                    return picked == null ? null : new VariableResult(picked.Value, Find(picked.Value)?.Name);
                case ChangeVariableRegisterCommand change:
                    return Relayout(change.VariableUniqueId, change.Type, change.Register, change.RegisterCount, change.Bit, change.Function);
                case ChangeVariableTypeCommand change:
                    return Relayout(change.VariableUniqueId, change.Type, change.Register, change.RegisterCount, change.Bit, change.Function);
            }
            return null;
        }

        /// <summary>The devices (each by its constructor's arguments) and variables as the project file keeps them.</summary>
        public object[] Save() => new object[]
        {
            Devices.Select(d => new object[] { d.UniqueId, d.Name, d.InterfaceType, d.Protocol, d.Address, d.InterfaceName, d.AttemptCount,
                d.ResponseTimeout, d.IpAddress?.ToString(), d.Port, d.Comment, d.IsElderRegisterForward, d.IsElderByteForward, d.Variables }).ToList(),
            Variables.ToList()
        };

        /// <summary>Replaces the devices and variables by those a project file keeps.</summary>
        public void Load(object[] saved)
        {
            Devices.Clear();
            Devices.AddRange(((List<object[]>)saved[0]).Select(d => new SlaveDeviceData((Guid)d[0], (string)d[1], (int)d[2],
                (ModbusProtocol)d[3], (int)d[4], (string)d[5], (int)d[6], (int)d[7], d[8] == null ? null : IPAddress.Parse((string)d[8]),
                (uint)d[9], (string)d[10], (bool)d[11], (bool)d[12], (Guid[])d[13])));
            Variables.Clear();
            ((List<ModbusVariable>)saved[1]).ForEach(Variables.Add);
        }

        /// <summary>An event a module published.</summary>
        public void Receive(Event @event)
        {
            Received.Add(@event);
            switch (@event)
            {
                case VariableNameChangedEvent e:
                    Find(e.VariableUniqueId).Name = e.Name;
                    break;
                case VariableCommentChangedEvent e:
                    Find(e.VariableUniqueId).Comment = e.Comment;
                    break;
                case VariableByChangingChangedEvent e:
                    Find(e.VariableUniqueId).ByChanging = e.ByChanging;
                    break;
                case VariableAsCommandChangedEvent e:
                    Find(e.VariableUniqueId).VariableAsCommand = e.NewValue;
                    break;
                case VariablePollingPeriodChangedEvent e:
                    Find(e.VariableUniqueId).Period = e.Period;
                    break;
            }
            Variables.ResetBindings();
        }

        /// <summary>
        /// Sends the master a name or layout edited in the project (property: the one edited); the master's
        /// refusal (InvalidOperationException) comes back to the caller.
        /// </summary>
        public void SendEdit(ModbusVariable variable, string property)
        {
            Send(property == nameof(ModbusVariable.Name)
                ? (Event)new VariableNameChangedEvent(variable.Name, variable.UniqueId, variable.DeviceUniqueId)
                : new VariableLayoutChangedEvent(variable.Type, variable.Register, variable.RegisterCount, variable.Bit,
                    variable.Function, variable.UniqueId, variable.DeviceUniqueId));
        }

        private void Send(Event @event) => _events.Publish(@event);

        private ModbusVariable Find(Guid variableUniqueId) => Variables.FirstOrDefault(v => v.UniqueId == variableUniqueId);

        /// <summary>A variable gone from the project is unlinked from the variables it was the command of.</summary>
        private void Remove(ModbusVariable variable)
        {
            Variables.Remove(variable);
            foreach (var linked in Variables.Where(v => v.VariableAsCommand == variable.UniqueId).ToList())
            {
                linked.VariableAsCommand = Guid.Empty;
                Send(new VariableAsCommandChangedEvent(variable.UniqueId, Guid.Empty, linked.UniqueId, linked.DeviceUniqueId));
            }
        }

        /// <summary>
        /// Takes a variable's new layout unless its registers overlap those of another variable of the same
        /// slave device in the same Modbus table (coils, discrete inputs, holding or input registers).
        /// </summary>
        private CommandResult Relayout(Guid variableUniqueId, VariableType type, uint register, int count, uint bit, ModbusFunction function)
        {
            var variable = Find(variableUniqueId);
            var span = Span(register, count, bit, function);
            var overlapping = Variables.Where(v => v != variable && v.DeviceUniqueId == variable.DeviceUniqueId)
                .Where(v =>
                {
                    var other = Span(v.Register, v.RegisterCount, v.Bit, v.Function);
                    return other.Table == span.Table && other.First <= span.Last && span.First <= other.Last;
                })
                .ToList();
            if (overlapping.Count > 0)
            {
                return new VariablesIntersectedResult("The registers overlap those of " + string.Join(", ", overlapping.Select(v => v.Name)) + ".",
                    overlapping.Select(v => v.UniqueId).ToArray());
            }

            variable.Type = type;
            variable.Register = register;
            variable.RegisterCount = count;
            variable.Bit = bit;
            variable.Function = function;
            Variables.ResetBindings();
            return null;
        }

        /// <summary>The Modbus table a variable lies in and its first and last item there (a Boolean: one bit).</summary>
        private static (int Table, long First, long Last) Span(uint register, int count, uint bit, ModbusFunction function)
        {
            switch (function)
            {
                case ModbusFunction.OxO1:
                case ModbusFunction.OxO5:
                case ModbusFunction.OxOf:
                    return (1, register * 16L + bit, register * 16L + bit);
                case ModbusFunction.OxO2:
                    return (2, register * 16L + bit, register * 16L + bit);
                case ModbusFunction.OxO4:
                    return (4, register, register + count - 1L);
                default:
                    return (3, register, register + count - 1L);
            }
        }
    }
}
