// Stand-in for the host's visualization-context messages: the device memory a visualization takes its room in.
// The editor module (005) names the memory by its kind, the screens manager (009) by its area: one memory, two names.
namespace VisualizationContext.Messages
{
    public enum StorageType
    {
        OperatingMemory,
        FlashMemory,
        Constant,
        Variable,
        SystemArea = OperatingMemory,
        VisualizationArea = FlashMemory
    }
}
