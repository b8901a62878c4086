// Stand-in for the host's visualization-context messages: an editor was zoomed.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Events
{
    public sealed class EditorScaleChangedEvent : Event
    {
        public EditorScaleChangedEvent(float scaleValue, Guid documentUniqueId)
        {
            ScaleValue = scaleValue;
            DocumentUniqueId = documentUniqueId;
        }

        public float ScaleValue { get; }

        public Guid DocumentUniqueId { get; }
    }
}
