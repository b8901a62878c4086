/*
 * Holds display type names as string constants, each equal to its own identifier.
 */
namespace ElreVio.GraphicInterfaces
{
    public static class DisplayTypes
    {
        public const string SlotDisplay = nameof(SlotDisplay);

        public const string GraphicDisplayLowResources = nameof(GraphicDisplayLowResources);
    }
}
