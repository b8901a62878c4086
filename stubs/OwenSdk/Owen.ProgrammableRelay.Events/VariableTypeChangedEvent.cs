// Stand-in for the IDE SDK's event: a variable's type was changed.
using System;
using Owen.General;

namespace Owen.ProgrammableRelay.Events
{
    public sealed class VariableTypeChangedEvent : DomainEvent
    {
        public VariableTypeChangedEvent(VariableType oldType, VariableType newType, Guid variableUId)
        {
            OldType = oldType;
            NewType = newType;
            VariableUId = variableUId;
        }

        public VariableType OldType { get; }

        public VariableType NewType { get; }

        public Guid VariableUId { get; }
    }
}
