// Stand-in for the host's visualization-context messages: save the visualization.
using CommandProcessor;

namespace VisualizationContext.Messages.Commands
{
    public sealed class SerializeCommand : Command
    {
    }
}
