// Stand-in for the host's visualization-context messages: the saved visualization.
using CommandProcessor;

namespace VisualizationContext.Messages.CommandResults
{
    public sealed class SerializeResult : CommandResult
    {
        public SerializeResult(byte[] serializedData)
        {
            SerializedData = serializedData;
        }

        public byte[] SerializedData { get; }
    }
}
