// Stand-in for the host's visualization-context messages: whether an editor can undo.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Events
{
    public sealed class AvailabilityOfChangeHistoryToUndoEvent : Event
    {
        public AvailabilityOfChangeHistoryToUndoEvent(bool isAvailable, Guid documentUniqueId)
        {
            IsAvailable = isAvailable;
            DocumentUniqueId = documentUniqueId;
        }

        public bool IsAvailable { get; }

        public Guid DocumentUniqueId { get; }
    }
}
