using System;
using Owen.General;

namespace MasterModbus.Domain.Events
{
    /// <summary>
    /// Raised by VariableModel when its type changes.
    /// </summary>
    public sealed class VariableTypeChangedEvent : DomainEvent
    {
        public Guid VariableUniqueId { get; }
        public VariableType Type { get; }

        public VariableTypeChangedEvent(Guid variableUniqueId, VariableType type)
        {
            VariableUniqueId = variableUniqueId;
            Type = type;
        }
    }
}
