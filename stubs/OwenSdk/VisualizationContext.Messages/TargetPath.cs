// Stand-in for the host's visualization-context messages: the path of a linked property.
namespace VisualizationContext.Messages
{
    public sealed class TargetPath
    {
        public TargetPath(string[] segments)
        {
            Segments = segments;
        }

        public string[] Segments { get; }
    }
}
