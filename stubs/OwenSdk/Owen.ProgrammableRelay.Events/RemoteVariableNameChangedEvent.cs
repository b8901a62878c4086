// Stand-in for the IDE SDK's event: a variable read from or written by a remote device was renamed.
using System;
using Owen.General;

namespace Owen.ProgrammableRelay.Events
{
    public sealed class RemoteVariableNameChangedEvent : DomainEvent
    {
        public RemoteVariableNameChangedEvent(Guid remoteVariableUId, Guid variableUId)
        {
            RemoteVariableUId = remoteVariableUId;
            VariableUId = variableUId;
        }

        public Guid RemoteVariableUId { get; }

        public Guid VariableUId { get; }
    }
}
