using System;
using Owen.General;

namespace MasterModbus.Domain.Events
{
    /// <summary>
    /// Raised by VariableModel when its register, register count or bit changes.
    /// </summary>
    public sealed class RegisterChangedEvent : DomainEvent
    {
        public Guid VariableUniqueId { get; }
        public Register Register { get; }

        public RegisterChangedEvent(Guid variableUniqueId, Register register)
        {
            VariableUniqueId = variableUniqueId;
            Register = register;
        }
    }
}
