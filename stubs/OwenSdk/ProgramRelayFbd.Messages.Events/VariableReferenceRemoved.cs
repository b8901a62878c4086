// Stand-in for the host's program messages: the user removed a variable's binding to a property.
using CommandProcessor;
using System;

namespace ProgramRelayFbd.Messages.Events
{
    public sealed class VariableReferenceRemoved : Event
    {
        public VariableReferenceRemoved(Guid targetUniqueId, Guid variableUniqueId)
        {
            TargetUniqueId = targetUniqueId;
            VariableUniqueId = variableUniqueId;
        }

        public Guid TargetUniqueId { get; }

        public Guid VariableUniqueId { get; }
    }
}
