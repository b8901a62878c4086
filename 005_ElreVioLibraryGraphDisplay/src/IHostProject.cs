namespace ElreVio.LibraryGraphDisplay
{
    /// <summary>
    /// Tells the host project that the visualization changed.
    /// </summary>
    public interface IHostProject
    {
        void NotifyOnVisualizationChanges(bool affectsProgram = true);
    }
}
