// Stand-in for the host's visualization-context messages: a variable linked to a node of a container file.
using System;

namespace VisualizationContext.Messages
{
    public sealed class LinkToVariable
    {
        public LinkToVariable(Guid variableUniqueId, string containerName, int nodeIndex)
        {
            VariableUniqueId = variableUniqueId;
            ContainerName = containerName;
            NodeIndex = nodeIndex;
        }

        public Guid VariableUniqueId { get; }

        public string ContainerName { get; }

        public int NodeIndex { get; }
    }
}
