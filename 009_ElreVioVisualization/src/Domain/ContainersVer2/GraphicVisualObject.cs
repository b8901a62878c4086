using Owen.General.Interfaces;

namespace ElreVio.Visualization.Domain.ContainersVer2
{
    /// <summary>A built graphic visualization: the builder has it write its files to the device's containers.</summary>
    public sealed class GraphicVisualObject : IVisualObject
    {
        private readonly IWriteVisualDataService _writer;

        internal GraphicVisualObject(IWriteVisualDataService writer)
        {
            _writer = writer;
        }

        public void WriteVisualizationData() => _writer.WriteVisualizationData();
    }
}
