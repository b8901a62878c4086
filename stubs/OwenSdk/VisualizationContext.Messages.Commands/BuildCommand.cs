// Stand-in for the host's visualization-context messages: build the visualization for the device.
using CommandProcessor;

namespace VisualizationContext.Messages.Commands
{
    public sealed class BuildCommand : Command
    {
    }
}
