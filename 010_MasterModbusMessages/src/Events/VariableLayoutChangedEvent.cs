using System;
using CommandProcessor;

namespace MasterModbus.Messages.Events
{
    /// <summary>
    /// Sent by the host when a variable of the master was given another type, register, register count,
    /// bit or function outside the master (in the project's variables).
    /// </summary>
    public sealed class VariableLayoutChangedEvent : Event
    {
        public VariableType Type { get; }

        public uint Register { get; }

        public int RegisterCount { get; }

        public uint Bit { get; }

        public ModbusFunction Function { get; }

        public Guid VariableUniqueId { get; }

        public Guid DeviceUniqueId { get; }

        public VariableLayoutChangedEvent(VariableType type, uint register, int registerCount, uint bit,
            ModbusFunction function, Guid variableUniqueId, Guid deviceUniqueId)
        {
            Type = type;
            Register = register;
            RegisterCount = registerCount;
            Bit = bit;
            Function = function;
            VariableUniqueId = variableUniqueId;
            DeviceUniqueId = deviceUniqueId;
        }
    }
}
