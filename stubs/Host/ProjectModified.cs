// Stand-in for the IDE's receiver of a visualization's changes: a modified screen marks the project modified.
using CommandProcessor;
using Nevron.Diagram;
using Owen.ExternalInterfaces;

namespace Host
{
    public sealed class ProjectModified : IModifiedEventHandler, IEventHandler
    {
        private readonly VisualizationHost _visualization;

        public ProjectModified(VisualizationHost visualization)
        {
            _visualization = visualization;
        }

        public void OnModified(NDocument document) => _visualization.SetModified();

        public void Handle(Event @event)
        {
        }
    }
}
