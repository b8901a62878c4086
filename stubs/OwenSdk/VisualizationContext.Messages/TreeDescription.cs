// Stand-in for the host's visualization-context messages: the visualization's tree nodes and toolbar commands.
using System.Collections.Generic;

namespace VisualizationContext.Messages
{
    public sealed class TreeDescription
    {
        public TreeDescription(IEnumerable<NodeDescription> nodeDescriptions, IEnumerable<CommandDescription> toolbarCommandDescriptions)
        {
            NodeDescriptions = nodeDescriptions;
            ToolbarCommandDescriptions = toolbarCommandDescriptions;
        }

        public IEnumerable<NodeDescription> NodeDescriptions { get; }

        public IEnumerable<CommandDescription> ToolbarCommandDescriptions { get; }
    }
}
