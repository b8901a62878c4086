// Stand-in for the host's visualization-context messages: the device memory a visualization takes its room in.
namespace VisualizationContext.Messages
{
    public enum StorageType
    {
        OperatingMemory,
        FlashMemory,
    }
}
