using System;
using Owen.General;

namespace MasterModbus.Domain.Events
{
    /// <summary>
    /// Raised by VariableModel when its name changes.
    /// </summary>
    public sealed class VariableNameChangedEvent : DomainEvent
    {
        public Guid VariableUniqueId { get; }
        public string Name { get; }

        public VariableNameChangedEvent(Guid variableUniqueId, string name)
        {
            VariableUniqueId = variableUniqueId;
            Name = name;
        }
    }
}
