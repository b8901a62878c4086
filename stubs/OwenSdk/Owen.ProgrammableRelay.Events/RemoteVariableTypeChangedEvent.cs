// Stand-in for the IDE SDK's event: the type of a variable of a remote device was changed.
using System;
using Owen.General;

namespace Owen.ProgrammableRelay.Events
{
    public sealed class RemoteVariableTypeChangedEvent : DomainEvent
    {
        public RemoteVariableTypeChangedEvent(Guid remoteVariableUId, Guid variableUId, VariableType oldType, VariableType newType)
        {
            RemoteVariableUId = remoteVariableUId;
            VariableUId = variableUId;
            OldType = oldType;
            NewType = newType;
        }

        public Guid RemoteVariableUId { get; }

        public Guid VariableUId { get; }

        public VariableType OldType { get; }

        public VariableType NewType { get; }
    }
}
