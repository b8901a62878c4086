// Stand-in for the host's visualization-context messages: whether an editor can redo.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Events
{
    public sealed class AvailabilityOfChangeHistoryToRedoEvent : Event
    {
        public AvailabilityOfChangeHistoryToRedoEvent(bool isAvailable, Guid documentUniqueId)
        {
            IsAvailable = isAvailable;
            DocumentUniqueId = documentUniqueId;
        }

        public bool IsAvailable { get; }

        public Guid DocumentUniqueId { get; }
    }
}
