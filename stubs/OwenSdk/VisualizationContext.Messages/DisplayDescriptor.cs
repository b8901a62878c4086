// Stand-in for the host's visualization-context messages: the size, code page and resource names of the device's display.
namespace VisualizationContext.Messages
{
    public sealed class DisplayDescriptor
    {
        public DisplayDescriptor(int height, int width, int codePage, string resourceVisualObjects, string additionalConfigurationFile)
        {
            Height = height;
            Width = width;
            CodePage = codePage;
            ResourceVisualObjects = resourceVisualObjects;
            AdditionalConfigurationFile = additionalConfigurationFile;
        }

        public int Height { get; }

        public int Width { get; }

        public int CodePage { get; }

        public string ResourceVisualObjects { get; }

        public string AdditionalConfigurationFile { get; }
    }
}
