// Stand-in for the host's program messages: a variable was renamed.
using CommandProcessor;
using System;

namespace ProgramRelayFbd.Messages.Events
{
    public sealed class VariableNameChangedEvent : Event
    {
        public VariableNameChangedEvent(Guid variableUniqueId, string name)
        {
            VariableUniqueId = variableUniqueId;
            Name = name;
        }

        public Guid VariableUniqueId { get; }

        public string Name { get; }
    }
}
