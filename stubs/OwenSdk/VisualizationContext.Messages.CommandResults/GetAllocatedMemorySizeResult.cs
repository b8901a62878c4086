// Stand-in for the host's visualization-context messages: the device memory the visualization takes, and which memory.
using CommandProcessor;
using VisualizationContext.Messages;

namespace VisualizationContext.Messages.CommandResults
{
    public sealed class GetAllocatedMemorySizeResult : CommandResult
    {
        public GetAllocatedMemorySizeResult(int size, StorageType storageType)
        {
            Size = size;
            StorageType = storageType;
        }

        public int Size { get; }

        public StorageType StorageType { get; }
    }
}
