namespace ElreVio.Visualization
{
    /// <summary>
    /// What ScreenShapeProperty needs to rebuild a shape: its transitions and its screen.
    /// </summary>
    public sealed class ScreenShapePropertySnapshot
    {
        public ScreenShapePropertySnapshot(ListTransitionsSnapshot listTransitionsSnapshot, ScreenDeviceSnapshot screenDeviceSnapshot)
        {
            ListTransitionsSnapshot = listTransitionsSnapshot;
            ScreenDeviceSnapshot = screenDeviceSnapshot;
        }

        public ListTransitionsSnapshot ListTransitionsSnapshot { get; }

        public ScreenDeviceSnapshot ScreenDeviceSnapshot { get; }
    }
}
