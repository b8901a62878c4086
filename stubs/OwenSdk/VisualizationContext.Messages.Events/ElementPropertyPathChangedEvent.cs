// Stand-in for the host's visualization-context messages: the path of a bound property changed.
using CommandProcessor;
using System;
using VisualizationContext.Messages;

namespace VisualizationContext.Messages.Events
{
    public sealed class ElementPropertyPathChangedEvent : Event
    {
        public ElementPropertyPathChangedEvent(Guid targetUniqueId, TargetPath targetPath)
        {
            TargetUniqueId = targetUniqueId;
            TargetPath = targetPath;
        }

        public Guid TargetUniqueId { get; }

        public TargetPath TargetPath { get; }
    }
}
