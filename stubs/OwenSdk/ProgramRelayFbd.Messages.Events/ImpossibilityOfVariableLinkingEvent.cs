// Stand-in for the host's program messages: a variable could not be bound to a property.
using CommandProcessor;
using System;

namespace ProgramRelayFbd.Messages.Events
{
    public sealed class ImpossibilityOfVariableLinkingEvent : Event
    {
        public ImpossibilityOfVariableLinkingEvent(Guid targetUniqueId, Guid variableUniqueId)
        {
            TargetUniqueId = targetUniqueId;
            VariableUniqueId = variableUniqueId;
        }

        public Guid TargetUniqueId { get; }

        public Guid VariableUniqueId { get; }
    }
}
