using System;
using Owen.General;

namespace MasterModbus.Domain.Events
{
    /// <summary>
    /// Raised by VariableModel when its Modbus function changes.
    /// </summary>
    public sealed class ModbusFunctionChangedEvent : DomainEvent
    {
        public Guid VariableUniqueId { get; }
        public ModbusFunction Function { get; }

        public ModbusFunctionChangedEvent(Guid variableUniqueId, ModbusFunction function)
        {
            VariableUniqueId = variableUniqueId;
            Function = function;
        }
    }
}
