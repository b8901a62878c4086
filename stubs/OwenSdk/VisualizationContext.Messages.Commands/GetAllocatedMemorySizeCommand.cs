// Stand-in for the host's visualization-context messages: ask the device memory the visualization takes.
using CommandProcessor;

namespace VisualizationContext.Messages.Commands
{
    public sealed class GetAllocatedMemorySizeCommand : Command
    {
    }
}
