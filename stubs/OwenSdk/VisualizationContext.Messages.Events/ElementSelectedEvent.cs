// Stand-in for the host's visualization-context messages: an element was selected in an editor; ElementProperty is shown in the property grid.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Events
{
    public sealed class ElementSelectedEvent : Event
    {
        public ElementSelectedEvent(Guid elementUniqueId, string title, object elementProperty, Guid documentUniqueId)
        {
            ElementUniqueId = elementUniqueId;
            Title = title;
            ElementProperty = elementProperty;
            DocumentUniqueId = documentUniqueId;
        }

        public Guid ElementUniqueId { get; }

        public string Title { get; }

        public object ElementProperty { get; }

        public Guid DocumentUniqueId { get; }
    }
}
