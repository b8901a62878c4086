// Stand-in for the host's visualization-context messages: a variable was unbound from a property.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Events
{
    public sealed class VariableUnlinkedEvent : Event
    {
        public VariableUnlinkedEvent(Guid variableUniqueId, Guid targetUniqueId)
        {
            VariableUniqueId = variableUniqueId;
            TargetUniqueId = targetUniqueId;
        }

        public Guid VariableUniqueId { get; }

        public Guid TargetUniqueId { get; }
    }
}
