// Stand-in for the host's visualization-context messages: the built files and the variables linked to container nodes.
using CommandProcessor;
using System.Collections.Generic;
using VisualizationContext.Messages;

namespace VisualizationContext.Messages.CommandResults
{
    public sealed class BuildResult : CommandResult
    {
        public BuildResult(IEnumerable<DeviceResource> deviceResources, IEnumerable<LinkToVariable> linkToVariables)
        {
            DeviceResources = deviceResources;
            LinkToVariables = linkToVariables;
        }

        public IEnumerable<DeviceResource> DeviceResources { get; }

        public IEnumerable<LinkToVariable> LinkToVariables { get; }
    }
}
