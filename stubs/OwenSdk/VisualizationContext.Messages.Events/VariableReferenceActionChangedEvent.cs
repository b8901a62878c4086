// Stand-in for the host's visualization-context messages: a bound variable's direction changed.
using CommandProcessor;
using System;
using VisualizationContext.Messages;

namespace VisualizationContext.Messages.Events
{
    public sealed class VariableReferenceActionChangedEvent : Event
    {
        public VariableReferenceActionChangedEvent(Guid variableUniqueId, VariableBindingDirection direction, Guid targetUniqueId)
        {
            VariableUniqueId = variableUniqueId;
            Direction = direction;
            TargetUniqueId = targetUniqueId;
        }

        public Guid VariableUniqueId { get; }

        public VariableBindingDirection Direction { get; }

        public Guid TargetUniqueId { get; }
    }
}
