// Stand-in for the host's visualization-context messages: a variable was bound to a property.
using CommandProcessor;
using System;
using VisualizationContext.Messages;

namespace VisualizationContext.Messages.Events
{
    public sealed class VariableLinkedEvent : Event
    {
        public VariableLinkedEvent(Guid variableUniqueId, Guid targetUniqueId, TargetPath targetPath, VariableBindingDirection direction)
        {
            VariableUniqueId = variableUniqueId;
            TargetUniqueId = targetUniqueId;
            TargetPath = targetPath;
            Direction = direction;
        }

        public Guid VariableUniqueId { get; }

        public Guid TargetUniqueId { get; }

        public TargetPath TargetPath { get; }

        public VariableBindingDirection Direction { get; }
    }
}
