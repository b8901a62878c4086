// Stand-in for the IDE SDK's event: a variable was renamed.
using System;
using Owen.General;

namespace Owen.ProgrammableRelay.Events
{
    public sealed class VariableNameChangedEvent : DomainEvent
    {
        public VariableNameChangedEvent(Guid variableUId)
        {
            VariableUId = variableUId;
        }

        public Guid VariableUId { get; }
    }
}
