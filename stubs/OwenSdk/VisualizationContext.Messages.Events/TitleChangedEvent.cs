// Stand-in for the host's visualization-context messages: a node or element was renamed.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Events
{
    public sealed class TitleChangedEvent : Event
    {
        public TitleChangedEvent(Guid elementId, string title)
        {
            ElementId = elementId;
            Title = title;
        }

        public Guid ElementId { get; }

        public string Title { get; }
    }
}
